using UnityEngine;

/// <summary>
/// What the first scene holds: it creates the managers that live for the whole game, Database
/// first, as every table registers with it.
/// </summary>
public class GameBoot : MonoBehaviour
{
	private void Awake()
	{
		AutoSingleton<Database>.Instance.Create();
	}
}
