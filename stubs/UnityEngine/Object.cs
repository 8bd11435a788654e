// A plain stand-in for the Unity engine, written for this project: objects, components and the
// scene hierarchy, with the engine's life cycle (Awake, OnEnable, OnDisable) run on activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object tests false and equals null, as in the engine.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones a GameObject with its components and children, at the root.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// A component passed as original fails this cast, unlike Unity, which clones its
			// object and returns the matching component.
			GameObject source = (GameObject)(Object)original;
			GameObject clone = source.Clone(null);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.SetActive(source.activeSelf);
			return (T)(Object)clone;
		}

		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (!go)
				return;
			// Destruction happens at once here, unlike Unity, which finishes it after the current
			// frame's updates; a component passed in is ignored, where Unity would remove it.
			Engine.Change(go, () =>
			{
				foreach (GameObject g in go.Tree())
				{
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					GameObject.all.Remove(g);
				}
			});
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, asset;

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
		/// in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here; in Unity a plain new GameObject has a plain
			// Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get { return self && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			Engine.Change(this, () => self = value);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => required.type.IsInstanceOfType(c)))
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Refresh(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		/// <summary>Copies this object, its components' fields and its children, inactive until the caller activates it.</summary>
		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.self = false;
			clone.tag = tag;
			clone.transform.position = transform.position;
			clone.transform.rotation = transform.rotation;
			clone.transform.localScale = transform.localScale;
			if (parent != null)
				clone.transform.SetParent(parent);
			foreach (Component c in components.Where(c => !(c is Transform)))
				clone.components.Add(c.CopyTo(clone));
			foreach (Transform child in transform.children)
				child.gameObject.Clone(clone.transform).self = child.gameObject.self;
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			MonoBehaviour script = copy as MonoBehaviour;
			if (script != null)
				script.awoken = script.started = script.live = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				on = value;
				Engine.Refresh(this as MonoBehaviour);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// awoken: Awake has run; started: Start has run; live: OnEnable was the last message sent.
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Position is stored per object and not derived from the parent, so moving a parent leaves
		/// its children where they were, unlike Unity.
		/// </summary>
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			Engine.Change(gameObject, () =>
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = newParent;
				if (newParent != null)
					newParent.children.Add(this);
			});
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}
}
