// Stand-in for the Unity engine: objects, components and the scene's object list.
// Written from the calls the game's scripts make; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// an active copy of a prefab and its components, their fields shallow-copied
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Rotation is ignored, and references held by copied components still point at the
			// prefab's objects, where Unity remaps references inside the prefab to the clone's
			// own.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.transform.position = position;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					copy.Add(component.CopyFor(copy));
				}
			}
			return copy;
		}

		// removed at the end of the frame
		public static void Destroy(Object obj)
		{
			// Only a GameObject can be passed here: a component fails the cast and throws, where
			// Unity removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).keep = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }

		// a hidden parent hides its children
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent here, unlike Unity.
			active = value;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T match)
				{
					found.Add(match);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			// a RectTransform takes the place of the plain Transform
			if (component is Transform newTransform && transform != null)
			{
				newTransform.position = transform.position;
				newTransform.parent = transform.parent;
				components.Remove(transform);
				transform = newTransform;
			}
			Add(component);
			return component;
		}

		internal void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		// calls the method, public or private, on each MonoBehaviour, as animation events do
		public void SendMessage(string methodName)
		{
			Call(methodName);
		}

		internal void Call(string methodName, params object[] args)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
				{
					Engine.Invoke(behaviour, methodName, args);
				}
			}
		}

		public static GameObject Find(string name)
		{
			return all.Find(obj => obj.name == name && obj.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return all.Find(obj => obj.tag == tag && obj.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CopyFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;

		public void Translate(Vector3 translation)
		{
			position += translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
