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

		public string tag = "Untagged";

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

		/// <summary>
		/// Only sets the flag in this stub; Unity also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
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

		internal bool StaysOnLoad { get; set; }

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
			Component component = Attach(type);
			Wake(component);
			return component;
		}

		private Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			_components.Add(component);
			return component;
		}

		/// <summary>
		/// Wakes a behaviour even on an inactive object, unlike Unity, which waits until the object
		/// becomes active.
		/// </summary>
		private void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !IsAsset)
			{
				behaviour.SendMessageIfFound("Awake");
				behaviour.SendMessageIfFound("OnEnable");
				PlayerLoop.AwaitStart(behaviour);
			}
		}

		// A copy in the scene: the objects and components first, then the components' fields, where
		// a reference to a copied object is turned into its copy, then Awake and OnEnable.
		internal GameObject Clone()
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, copies);
				}
			}
			foreach (Object copied in new List<Object>(copies.Values))
			{
				Component component = copied as Component;
				if (component != null && component.gameObject.activeInHierarchy)
				{
					component.gameObject.Wake(component);
				}
			}
			return copy;
		}

		private GameObject CloneTree(Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component component in _components.FindAll(c => !(c is Transform)))
			{
				copies[component] = copy.Attach(component.GetType());
			}
			foreach (Transform child in transform.Children)
			{
				Transform childCopy = child.gameObject.CloneTree(copies).transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
				childCopy.localRotation = child.localRotation;
			}
			return copy;
		}

		/// <summary>
		/// Copies every instance field, private ones too, and shares other referenced objects;
		/// Unity's Instantiate copies only serialized fields, and copies them by value.
		/// </summary>
		private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(source);
					Object reference = value as Object;
					Array array = value as Array;
					if (reference != null && copies.ContainsKey(reference))
					{
						value = copies[reference];
					}
					else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array remapped = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
						{
							Object item = array.GetValue(i) as Object;
							if (item != null && copies.ContainsKey(item))
							{
								remapped.SetValue(copies[item], i);
							}
						}
						value = remapped;
					}
					field.SetValue(copy, value);
				}
			}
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

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component component in _components)
			{
				if (component is T)
				{
					found.Add(component as T);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Both child searches include inactive objects, unlike Unity, whose default skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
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

		/// <summary>
		/// Sends OnDisable even to a disabled or inactive behaviour, unlike Unity, which sends it
		/// only to one that is enabled and active.
		/// </summary>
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
