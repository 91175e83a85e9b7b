// Stand-in for the Unity engine, not the engine: objects, components and behaviours, with only the
// members that the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed && !(obj is Component c && c.gameObject.destroyed);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.scene)
				if (go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// This makes an empty object with only the name and place, where Unity copies the
			// original with all its components and fields.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t)
		{
			// Only a GameObject is removed; any other object, such as a component, is left as it
			// is, while Unity destroys it too.
			Engine.After(null, t, () => Engine.Remove(obj as GameObject));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(go => go.active && go.name == name);
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable message is sent, unlike Unity.
			active = value;
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)gameObject.components.Find(c => c is T);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformDirection(float x, float y, float z)
		{
			return Quaternion.Rotate(rotation, new Vector3(x, y, z));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			MethodInfo method = GetType().GetMethod(methodName, Own);
			if (method == null)
				Debug.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else
				Engine.After(this, time, () => Call(method));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, Own);
			if (method != null)
				Call(method);
		}

		void Call(MethodInfo method)
		{
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
