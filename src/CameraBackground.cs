using UnityEngine;

/// <summary>
/// The camera that shows the location's background, behind the game camera and along with it.
/// </summary>
public class CameraBackground : PrefabSingleton<CameraBackground>
{
	private void LateUpdate()
	{
		Vector3 game = PrefabSingleton<CameraGame>.Instance.transform.position;
		transform.position = new Vector3(game.x, game.y, transform.position.z);
	}
}
