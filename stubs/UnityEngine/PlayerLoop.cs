// Engine stand-in: the player loop that Unity runs. The host (and the tests) call Run to let game
// time pass: Start for new behaviours, FixedUpdate and the physics step (Physics.cs) at the fixed
// step, Update, then LateUpdate.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float FrameTime = 1f / 60f;

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> _awaitingStart = new List<MonoBehaviour>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static float _fixedTimeOwed;

		internal static void Register(GameObject go)
		{
			_objects.Add(go);
		}

		internal static void AddCoroutine(Coroutine coroutine)
		{
			_coroutines.Add(coroutine);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in _coroutines.FindAll(c => c.Owner == owner))
			{
				coroutine.IsDone = true;
			}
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
			Input.NextFrame();

			MonoBehaviour[] starting = _awaitingStart.ToArray();
			_awaitingStart.Clear();
			// Start is sent even to a behaviour that is now disabled or inactive, unlike Unity,
			// which waits until it is enabled and active.
			foreach (MonoBehaviour behaviour in starting)
			{
				if (behaviour != null)
				{
					behaviour.SendMessageIfFound("Start");
				}
			}

			Time.realtimeSinceStartup += deltaTime;
			deltaTime *= Time.timeScale;
			Time.deltaTime = Time.fixedDeltaTime;
			// Catch-up fixed steps have no limit here, unlike Unity, which caps them per frame
			// through Time.maximumDeltaTime.
			for (_fixedTimeOwed += deltaTime; _fixedTimeOwed >= Time.fixedDeltaTime; _fixedTimeOwed -= Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
				Physics.Simulate(_objects, Time.fixedDeltaTime);
				StepCoroutines(true);
			}

			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Send("Update");
			StepCoroutines(false);
			Send("LateUpdate");
		}

		// A coroutine of an object that is gone or inactive stops, as in Unity.
		private static void StepCoroutines(bool fixedStep)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine.Owner == null || !coroutine.Owner.gameObject.activeInHierarchy)
				{
					coroutine.IsDone = true;
				}
				if (coroutine.WaitsForFixedUpdate == fixedStep)
				{
					coroutine.Step();
				}
			}
			_coroutines.RemoveAll(c => c.IsDone);
		}

		internal static T Find<T>() where T : Object
		{
			foreach (GameObject go in _objects)
			{
				if (go.activeInHierarchy && !go.IsDestroyed)
				{
					T found = go.GetComponent<T>();
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in _objects.ToArray())
			{
				if (go.transform.parent == null && !go.StaysOnLoad && !go.IsDestroyed)
				{
					Object.Destroy(go);
				}
			}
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
			_coroutines.Clear();
			_fixedTimeOwed = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Application.IsQuitting = false;
			Input.Reset();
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
					if (behaviour != null && behaviour.enabled && !behaviour.IsDestroyed && go.activeInHierarchy)
					{
						behaviour.SendMessageIfFound(message);
					}
				}
			}
		}
	}
}
