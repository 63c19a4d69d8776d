// Engine stand-in: UnityEngine.Coroutine. Started, it runs to its first yield at once; the player
// loop resumes it after Update: a null waits a frame, WaitForSeconds game time, a Coroutine its end;
// WaitForFixedUpdate resumes it after the next physics step instead.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		private readonly IEnumerator _routine;
		private float _resumeTime;
		private Coroutine _waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			_routine = routine;
		}

		internal MonoBehaviour Owner { get; private set; }
		internal bool IsDone { get; set; }
		internal bool WaitsForFixedUpdate { get; private set; }

		// Runs the routine up to its next yield when what it waits for is over.
		internal void Step()
		{
			if (IsDone || Time.time < _resumeTime || (_waitingFor != null && !_waitingFor.IsDone))
			{
				return;
			}
			WaitsForFixedUpdate = false;
			if (!_routine.MoveNext())
			{
				IsDone = true;
				return;
			}
			_waitingFor = _routine.Current as Coroutine;
			WaitsForFixedUpdate = _routine.Current is WaitForFixedUpdate;
			WaitForSeconds wait = _routine.Current as WaitForSeconds;
			_resumeTime = wait != null ? Time.time + wait.Seconds : 0f;
		}
	}
}
