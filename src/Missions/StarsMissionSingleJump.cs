/*
 * Completes the mission when the current run reports a star count for a single jump that reaches
 * Objective. Counts are not added across jumps, so 2 stars and then 2 stars never meet an
 * objective of 3.
 */
namespace Missions
{
	public class StarsMissionSingleJump : Mission
	{
		public StarsMissionSingleJump(MissionConfig config) : base(config)
		{
			this.MissionType = Mission.Type.StarsMissionSingleJump;
		}
		
		public override void RegisterEvents(Bike bike)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnStarsPickedupSingleJump += OnStarsPickedup;
		}
		
		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnStarsPickedupSingleJump -= OnStarsPickedup;
		}
		
		public void OnStarsPickedup(int starsPickedup)
		{
			if(!Completed && starsPickedup >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
