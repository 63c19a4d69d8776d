/*
 * Adds up the stars picked up in one run and completes the mission when the total reaches
 * Objective. RegisterEvents resets the total to zero, so each registration starts a new count;
 * with Objective 5, pickups of 2 and 3 complete it.
 */
namespace Missions
{
	public class StarsMissionSingleRun : Mission
	{
		private int _starsPickedUp = 0;
		
		public StarsMissionSingleRun(MissionConfig config) : base(config)
		{
			MissionType = Mission.Type.StarsMissionSingleRun;
		}
		
		public override void RegisterEvents(Bike bike)
		{	
			_starsPickedUp = 0;
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnStarsPickedup += OnStarsPickedup;
		}
		
		public override void UnRegisterEvents()
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.OnStarsPickedup -= OnStarsPickedup;
		}

		public void OnStarsPickedup(int starsPickedup)
		{
			_starsPickedUp += starsPickedup;
			if (!Completed && _starsPickedUp >= Objective)
			{
				OnMissionCompleted();
			}
		}
	}
}
