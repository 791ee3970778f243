// Stand-in for the Unity engine (UnityEngine), not the engine: objects, components and the scene's
// object list, only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Destroys at once: a GameObject leaves the scene with its children, a component its object.</summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) Destroy(child.gameObject);
				foreach (Component component in go.components) component.destroyed = true;
				PlayerLoop.objects.Remove(go);
			}
			else ((Component)obj).gameObject.components.Remove((Component)obj);
		}

		/// <summary>Copies a GameObject and its components' fields; the copy's behaviours wake.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.SetActive(source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components)
			{
				if (!(component is Transform)) copy.Attach((Component)component.MemberwiseClone());
			}
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>The components of that type on active objects.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component component in go.components)
				{
					if (type.IsInstanceOfType(component)) found.Add(component);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now, the rest in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.StartCoroutine(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			PlayerLoop.StartCoroutine(this, (IEnumerator)PlayerLoop.Call(this, methodName, null), methodName);
		}

		/// <summary>Stops the routines of this behaviour that were started by that name.</summary>
		public void StopCoroutine(string methodName)
		{
			PlayerLoop.routines.RemoveAll(routine => routine.owner == this && routine.name == methodName);
		}

		/// <summary>Calls the method by name after a delay in scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.invokes.Add(new PlayerLoop.Routine { owner = this, name = methodName, resumeAt = Time.now + time });
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>A new object is part of the loaded scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			PlayerLoop.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return Attach(new T());
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.started = false;
				PlayerLoop.Call(behaviour, "Awake", null);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found) return found;
			}
			return default(T);
		}

		/// <summary>The first active object of that name, or null.</summary>
		public static GameObject Find(string name)
		{
			return PlayerLoop.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Calls the method on every behaviour of the object that has it; the value goes to a method that takes one.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.destroyed && PlayerLoop.Find(behaviour.GetType(), methodName) != null)
				{
					PlayerLoop.Call(behaviour, methodName, value);
					received = true;
				}
			}
			if (!received) Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
		}
	}

	/// <summary>World position and rotation, and the parent and children; moving a parent does not move its children.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position;
		public Quaternion rotation;

		internal Transform() { }

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
