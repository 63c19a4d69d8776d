// Engine stand-in: UnityEngine.GameObject, a named bag of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private readonly List<Component> _components = new List<Component>();

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
			PlayerLoop.Register(this);
		}

		private GameObject(string name, bool isAsset)
		{
			this.name = name;
			IsAsset = isAsset;
			transform = new Transform();
			transform.gameObject = this;
			_components.Add(transform);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && !IsAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// A prefab as Resources.Load gives it: not in the scene, so its behaviours get no messages.
		internal static GameObject CreateAsset(string name)
		{
			return new GameObject(name, true);
		}

		internal bool IsAsset { get; private set; }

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
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return AddComponent(type, null);
		}

		// With a source, the new component gets the source's fields before Awake, as a copy does.
		private Component AddComponent(Type type, Component source)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			for (Type t = type; source != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(component, field.GetValue(source));
				}
			}
			component.gameObject = this;
			_components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !IsAsset)
			{
				behaviour.SendMessageIfFound("Awake");
				behaviour.SendMessageIfFound("OnEnable");
				PlayerLoop.AwaitStart(behaviour);
			}
			return component;
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in _components.FindAll(c => !(c is Transform)))
			{
				copy.AddComponent(component.GetType(), component);
			}
			foreach (Transform child in transform.Children)
			{
				Transform childCopy = child.gameObject.Clone().transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
				childCopy.localRotation = child.localRotation;
			}
			return copy;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in _components)
			{
				T found = component as T;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.Children.Count; i++)
			{
				found = transform.Children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		internal void CollectInChildren<T>(List<T> found) where T : class
		{
			foreach (Component component in _components)
			{
				if (component is T)
				{
					found.Add(component as T);
				}
			}
			foreach (Transform child in transform.Children)
			{
				child.gameObject.CollectInChildren(found);
			}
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
			foreach (Transform child in transform.Children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			transform.parent = null;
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
