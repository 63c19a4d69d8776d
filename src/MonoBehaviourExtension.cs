using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtension
{
	/// <summary>
	/// Calls action once seconds of game time have passed, unless the behaviour is gone by then.
	/// </summary>
	public static Coroutine After(this MonoBehaviour behaviour, float seconds, Action action)
	{
		return behaviour.StartCoroutine(AfterRoutine(seconds, action));
	}

	private static IEnumerator AfterRoutine(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}
}
