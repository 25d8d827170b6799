// Stand-in for the Unity engine's GameObject, written for this project from the way the game calls it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, dontDestroy;
		/// <summary>
		/// Any string is accepted here, while Unity rejects a tag that is not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			transform.awoken = true;
			Player.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public bool activeSelf { get { return activeSelfField; } internal set { activeSelfField = value; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Player.Refresh(this);
		}

		public void SetActiveRecursively(bool value)
		{
			SetAll(this, value);
			Player.Refresh(this);
		}

		static void SetAll(GameObject go, bool value)
		{
			go.activeSelfField = value;
			foreach (var child in go.transform.children) SetAll(child.gameObject, value);
		}

		internal Component Attach(Component c)
		{
			c.gameObjectField = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			var c = Attach((Component)Activator.CreateInstance(type, true));
			// While a scene builder runs, Awake waits until the builder returns, whereas Unity
			// calls Awake inside AddComponent when the object is active.
			Player.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>()
		{
			var all = Collect<T>(true, false);
			return all.Count > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(true, includeInactive).ToArray(); }

		List<T> Collect<T>(bool children, bool includeInactive, List<T> into = null)
		{
			into = into ?? new List<T>();
			if (children && !includeInactive && !activeInHierarchy) return into;
			foreach (var c in components)
				if (!c.destroyed && c is T t) into.Add(t);
			if (children)
				foreach (var child in transform.children) child.gameObject.Collect(true, includeInactive, into);
			return into;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (var t = transform; t != null; t = t.parent) any |= t.gameObject.Deliver(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method on every script of this object (0 or 1 argument); true if any had it.
		bool Deliver(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool any = false;
			foreach (var c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo best = null;
				for (var t = c.GetType(); t != null && best == null; t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1 && (best == null || (m.GetParameters().Length == 1) == (value != null))) best = m;
				if (best == null) continue;
				any = true;
				Player.Invoke(c, best, best.GetParameters().Length == 0 ? null : new[] { value });
			}
			return any;
		}

		public static GameObject Find(string path)
		{
			var parts = path.Split('/');
			foreach (var go in Player.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				var t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && parts[i] != ""; i--)
				{
					t = t.parent;
					if (t == null || t.name != parts[i]) break;
				}
				if (i < 0 || (parts[i] == "" && t.parent == null)) return go;
			}
			return null;
		}

		/// <summary>
		/// Any tag string is matched as given, and null comes back when no active object carries
		/// it, whereas Unity throws for a tag not defined in its tag manager.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Player.objects)
				if (!go.destroyed && go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}
}
