// Engine stand-in: UnityEngine.Object, the base of everything the scene holds.
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		internal bool IsDestroyed { get; set; }

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyNow();
			}
			else if (obj is Component)
			{
				((Component)obj).gameObject.RemoveComponent((Component)obj);
			}
		}

		/// <summary>
		/// A copy of the object's GameObject, its children and components with their fields, put in
		/// the scene at the given place. The art is not shipped: a missing prefab copies to nothing.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				return null;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Clone();
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.Components.Find(c => c.GetType() == original.GetType());
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return PlayerLoop.Find<T>();
		}

		// The object's root stays when Application.LoadLevel unloads the scene.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.StaysOnLoad = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsDestroyed;
			bool bNull = (object)b == null || b.IsDestroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
