// Engine stand-in: the player loop that Unity runs. The host (and the tests) call Run to let game
// time pass: Start for new behaviours, FixedUpdate at the fixed step, Update, then LateUpdate.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float FrameTime = 1f / 60f;

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> _awaitingStart = new List<MonoBehaviour>();
		private static float _fixedTimeOwed;

		internal static void Register(GameObject go)
		{
			_objects.Add(go);
		}

		internal static void AwaitStart(MonoBehaviour behaviour)
		{
			_awaitingStart.Add(behaviour);
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds; t += FrameTime)
			{
				Frame(FrameTime);
			}
		}

		public static void Frame(float deltaTime)
		{
			_objects.RemoveAll(go => go.IsDestroyed);

			MonoBehaviour[] starting = _awaitingStart.ToArray();
			_awaitingStart.Clear();
			foreach (MonoBehaviour behaviour in starting)
			{
				if (behaviour != null)
				{
					behaviour.SendMessageIfFound("Start");
				}
			}

			Time.deltaTime = Time.fixedDeltaTime;
			for (_fixedTimeOwed += deltaTime; _fixedTimeOwed >= Time.fixedDeltaTime; _fixedTimeOwed -= Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
			}

			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Send("Update");
			Send("LateUpdate");
		}

		// A new start of the player: every object is gone, PlayerPrefs and assets are read again.
		public static void Reset()
		{
			foreach (GameObject go in _objects.ToArray())
			{
				Object.Destroy(go);
			}
			_objects.Clear();
			_awaitingStart.Clear();
			_fixedTimeOwed = 0f;
			Time.time = 0f;
			PlayerPrefs.Reload();
			Resources.UnloadAll();
		}

		private static void Send(string message)
		{
			foreach (GameObject go in _objects.ToArray())
			{
				foreach (Component component in go.Components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && !go.IsDestroyed && !behaviour.IsDestroyed)
					{
						behaviour.SendMessageIfFound(message);
					}
				}
			}
		}
	}
}
