// Engine stand-in: UnityEngine.MonoBehaviour. Its messages (Awake, Start, Update, ...) are found
// by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			PlayerLoop.AddCoroutine(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this);
		}

		/// <summary>
		/// A message that returns IEnumerator, such as a coroutine Start, is only called here, so
		/// its body never runs; Unity starts it as a coroutine.
		/// </summary>
		internal void SendMessageIfFound(string message, params object[] args)
		{
			MethodInfo method = FindMessage(GetType(), message, args.Length);
			if (method != null)
			{
				try
				{
					method.Invoke(this, args);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		private static MethodInfo FindMessage(Type type, string message, int argCount)
		{
			string key = type.FullName + "." + message + "/" + argCount;
			MethodInfo found;
			if (!_messages.TryGetValue(key, out found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (method.Name == message && method.GetParameters().Length == argCount)
						{
							found = method;
							break;
						}
					}
				}
				_messages[key] = found;
			}
			return found;
		}
	}
}
