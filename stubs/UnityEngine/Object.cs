// Stand-in for the Unity engine: Object, GameObject and the component base classes, with Unity's
// "==" that treats a destroyed object as null. Only what the game's scripts call is here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>
		/// This compares references only. In Unity, Equals also treats a destroyed object as equal
		/// to null.
		/// </summary>
		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		internal Object CloneRaw()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Copies a GameObject with its components and children; given a component, copies its
		/// GameObject and returns the matching component of the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = (object)part == null ? (GameObject)original : part.gameObject;
			GameObject copy = Host.Copy(source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if ((object)part == null)
				return copy;
			return copy.components[source.components.IndexOf(part)];
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Host.destroyQueue.Add(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.active)
					continue;
				Component found = go.GetComponent(type);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null)
			{
				Host.scripts.Add(script);
				Host.Send(script, "Awake");
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// An undefined tag just gives null here. Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.Find(go => go.active && go.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(go => go.active && go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.rigidbody; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>This object first, then its active children, depth first.</summary>
		public Component GetComponentInChildren(Type type)
		{
			if (!gameObject.active)
				return null;
			Component found = GetComponent(type);
			foreach (Transform child in transform.children)
			{
				if (found != null)
					break;
				found = child.GetComponentInChildren(type);
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>The game's scripts; the host finds their message methods by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
