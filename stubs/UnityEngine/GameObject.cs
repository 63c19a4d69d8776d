// Engine stand-in: UnityEngine.GameObject, a named bag of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private readonly List<Component> _components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			PlayerLoop.Register(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		internal List<Component> Components
		{
			get { return _components; }
		}

		// Awake and OnEnable run at once, as in Unity; Start waits for the next frame.
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			_components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.SendMessageIfFound("Awake");
				behaviour.SendMessageIfFound("OnEnable");
				PlayerLoop.AwaitStart(behaviour);
			}
			return component;
		}

		internal void RemoveComponent(Component component)
		{
			if (_components.Remove(component))
			{
				Shutdown(component);
			}
		}

		internal void DestroyNow()
		{
			if (IsDestroyed)
			{
				return;
			}
			foreach (Component component in _components.ToArray())
			{
				Shutdown(component);
			}
			IsDestroyed = true;
		}

		private static void Shutdown(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.SendMessageIfFound("OnDisable");
				behaviour.SendMessageIfFound("OnDestroy");
			}
			component.IsDestroyed = true;
		}
	}
}
