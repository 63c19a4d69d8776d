using UnityEngine;

/// <summary>
/// The signs by the road: at 1, 2 and 5 km, one with the time the player took to get there.
/// </summary>
public class RoadSignManager : AutoSingleton<RoadSignManager>
{
	private const float Ahead = 20f;

	public void ShowBestTime(LeaderboardType leaderboard, float time)
	{
		GameObject sign = new GameObject("RoadSign " + leaderboard + " " + time.ToString("F1") + " s");
		sign.AddComponent<MeshRenderer>();
		float x = PrefabSingleton<CameraGame>.Instance.transform.position.x + Ahead;
		sign.transform.position = new Vector3(x, AutoSingleton<GroundManager>.Instance.GetGroundHeight(x), 1f);
	}
}
