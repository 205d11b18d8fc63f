// A plain stand-in of the Unity engine: objects, components and the messages the engine sends
// them by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object[] FindObjectsOfType (Type type)
		{
			return Engine.Components<Component>().Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject: Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find(gameObject => gameObject.name == name);
		}

		public T AddComponent<T> () where T: Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			component.Call("Awake");
			component.Call("OnEnable");
			return component;
		}

		public T GetComponent<T> () where T: Component
		{
			return (T)GetComponent(typeof(T));
		}

		Component GetComponent (Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}
	}

	public class Component: Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T> () where T: Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Calls the method of that name, private or not, on every script of this object.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options)
		{
			// options is ignored: Unity logs an error for RequireReceiver when no script has the
			// method, but this stub stays silent.
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName);
		}

		internal void Call (string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class MonoBehaviour: Component
	{
		bool isEnabled = true;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value != isEnabled)
				{
					isEnabled = value;
					Call(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public static void print (object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform: Component
	{
		public Vector3 position;
		Vector3 euler;
		Quaternion turn = Quaternion.identity;

		/// <summary>
		/// Objects have no parents here, so the local position is the position.
		/// </summary>
		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public Vector3 eulerAngles
		{
			get { return euler; }
			set
			{
				euler = value;
				turn = Quaternion.Euler(value);
			}
		}

		public Quaternion rotation
		{
			get { return turn; }
			set
			{
				turn = value;
				euler = value.eulerAngles;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent: Attribute
	{
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
