// Stand-in for the game engine: objects, game objects and components, with the engine's messages
// (Awake, OnEnable, Start, Update, OnDisable, ...) called by reflection as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		private string m_Name = string.Empty;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original);
		}

		/// <summary>
		/// Unlike Unity, Destroy takes effect at once: the object compares equal to null right
		/// after the call, not at the end of the frame, and OnDestroy is never sent. A Transform
		/// goes to the last branch and is only marked destroyed while it stays attached, whereas
		/// Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			if (obj is GameObject go)
				go.DestroyTree();
			else if (obj is Component c && !(c is Transform))
				c.gameObject.RemoveComponent(c);
			else
				obj.m_Destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Scene.Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}
	}

	/// <summary>
	/// The objects of the running scene, in creation order.
	/// </summary>
	internal static class Scene
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly bool m_IsAsset;
		private bool m_ActiveSelf = true;
		private readonly Transform m_Transform;

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_IsAsset = isAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!isAsset)
				Scene.Objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || m_IsAsset || !m_ActiveSelf)
					return false;
				Transform parent = m_Transform.parent;
				return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy)
				ActivationChanged(!was);
		}

		internal void SetActiveSilently(bool value)
		{
			m_ActiveSelf = value;
		}

		/// <summary>
		/// Runs Awake/OnEnable or OnDisable down the tree when the object's active state in the
		/// hierarchy changed.
		/// </summary>
		internal void ActivationChanged(bool active)
		{
			if (!active)
				Loop.StopCoroutinesOf(this);
			foreach (Component c in m_Components.ToArray())
			{
				if (c is Behaviour b)
				{
					if (active)
						b.Activate();
					else if (b.enabled && b.m_Awoken)
						Messages.Call(b, "OnDisable");
				}
			}
			foreach (Transform child in m_Transform.Children)
			{
				if (child.gameObject.m_ActiveSelf)
					child.gameObject.ActivationChanged(active);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type) == null)
					AddComponent(req.m_Type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Behaviour b && activeInHierarchy)
				b.Activate();
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b && b.enabled && b.m_Awoken && activeInHierarchy)
				Messages.Call(b, "OnDisable");
			if (c is MonoBehaviour mb)
				Loop.StopCoroutinesOf(mb);
			c.m_Destroyed = true;
			m_Components.Remove(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t)
					return t;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return m_Components.FirstOrDefault(type.IsInstanceOfType);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// Calls the method of that name on every component of this object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			// A method name that no component has is passed over silently here, whereas Unity's
			// SendMessage by default logs an error when nothing receives it.
			foreach (Component c in m_Components.ToArray())
			{
				if (!c.m_Destroyed)
					Messages.Call(c, methodName, value);
			}
		}

		/// <summary>
		/// Only an object whose whole name matches is found, in creation order. Unity also accepts
		/// a path such as "Parent/Child" to search below a parent.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Scene.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		internal void DestroyTree()
		{
			Transform parent = m_Transform.parent;
			if (!ReferenceEquals(parent, null))
				parent.Children.Remove(m_Transform);
			if (activeInHierarchy)
				ActivationChanged(false);
			MarkDestroyed();
		}

		private void MarkDestroyed()
		{
			foreach (Transform child in m_Transform.Children.ToArray())
				child.gameObject.MarkDestroyed();
			foreach (Component c in m_Components)
				c.m_Destroyed = true;
			m_Destroyed = true;
			Scene.Objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		/// <summary>
		/// What Instantiate copies besides the public fields: an engine part's own state.
		/// </summary>
		internal virtual void CopyFrom(Component original)
		{
		}
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_Awoken && gameObject.activeInHierarchy)
					Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled
		{
			get { return !m_Destroyed && m_Enabled && gameObject.activeInHierarchy; }
		}

		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Messages.Call(this, "Awake");
			}
			if (m_Enabled && !m_Destroyed && gameObject.activeInHierarchy)
				Messages.Call(this, "OnEnable");
		}

		internal override void CopyFrom(Component original)
		{
			m_Enabled = ((Behaviour)original).m_Enabled;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine's first step at once; the player loop runs the rest.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Loop.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			Loop.StopCoroutinesOf(this);
		}
	}

	/// <summary>
	/// Calls the engine's messages (Awake, Start, Update, OnMouseDown, ...) by name, whatever their
	/// visibility.
	/// </summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			if (s_Cache.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			s_Cache[(type, name)] = found;
			return found;
		}

		public static void Call(Component target, string name, object arg = null)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, an exception in a script is logged and the frame goes on.
				Debug.LogError(e.InnerException.ToString());
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;

		public RequireComponent(Type type)
		{
			m_Type = type;
		}
	}
}
