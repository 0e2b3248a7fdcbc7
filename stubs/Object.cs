// Stand-in for Unity 3's object model (UnityEngine is not available here): Object, Component, Behaviour,
// MonoBehaviour, GameObject and the HideInInspector attribute; the frame loop that drives them is in Engine.cs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		// At the end of the current frame.
		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

		// A destroyed Object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return (object)owner == null ? null : owner.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name
		{
			get { return (object)owner == null ? "" : owner.name; }
			set { if ((object)owner != null) owner.name = value; }
		}

		public T GetComponent<T>() where T : Component { return (object)owner == null ? null : owner.GetComponent<T>(); }

		// Calls the parameterless method of that name, whatever its access, on every script of this object.
		public void SendMessage(string methodName)
		{
			if ((object)owner != null) Engine.SendMessage(owner, methodName);
		}

		// Copies the engine-held state of a component of the same type (used by Instantiate).
		internal virtual void CopyState(Component source) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		internal override void CopyState(Component source) { isEnabled = ((Behaviour)source).isEnabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public sealed class GameObject : Object
	{
		bool isActive = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }

		// Unity 3: the object's own flag; its scripts run iff it is true, whatever the parent's.
		public bool active
		{
			get { return isActive; }
			set
			{
				isActive = value;
				if (value) Engine.AwakeObject(this);
			}
		}

		internal void SetActiveRaw(bool state) { isActive = state; }

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			Engine.CollectHierarchy(this, all);
			foreach (GameObject go in all) go.isActive = state;
			if (state) foreach (GameObject go in all) Engine.AwakeObject(go);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T found = c as T;
				if ((object)found != null && !c.destroyed) return found;
			}
			return null;
		}

		// Never calls Awake (that comes with the next activation or frame); null public arrays and strings get empty values.
		public T AddComponent<T>() where T : Component
		{
			if (typeof(T) == typeof(Transform)) return ownTransform as T;
			T c = (T)System.Activator.CreateInstance(typeof(T), true);
			c.owner = this;
			components.Add(c);
			Engine.FillSerializedDefaults(c);
			return c;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute
	{
	}
}
