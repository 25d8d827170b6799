// Plays the part of the Unity player for the stand-in engine: it keeps the live objects, runs the
// fixed 1/60 s frame loop (Start, Update, FixedUpdate, coroutines, LateUpdate, deferred destroys,
// scene loads), calls the script callbacks by reflection and loads the scenes the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Every frame advances time by exactly this step, whatever the real elapsed time, whereas
		/// Unity's deltaTime follows the real frame length.
		/// </summary>
		const float Frame = 1f / 60f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
		static List<Component> pendingWake;

		public static bool Running { get; private set; }
		public static string SceneName { get; private set; }
		public static GameObject[] Objects { get { return objects.FindAll(o => !o.destroyed).ToArray(); } }
		internal static bool Building { get { return pendingWake != null; } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void Start(string sceneName)
		{
			Running = true;
			Application.isPlaying = true;
			Load(sceneName, false);
		}

		public static void RunFrame()
		{
			Time.Advance(Frame);
			foreach (var m in behaviours.ToArray())
				if (!m.started && m.live)
				{
					m.started = true;
					Call(m, "Start");
				}
			Phase("Update");
			// FixedUpdate runs exactly once per frame and after Update, whereas Unity runs it
			// before Update on its own fixed step, zero or more times per frame.
			Phase("FixedUpdate");
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.lastFrame != Time.frameCount) co.TryResume();
			coroutines.RemoveAll(c => c.done);
			Phase("LateUpdate");
			var dying = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (var o in dying) DestroyNow(o);
			var pending = loads.ToArray();
			loads.Clear();
			foreach (var l in pending)
			{
				Load(l.name, l.additive);
				l.op.isDone = true;
			}
			Compact();
			Input.EndFrame();
		}

		static void Phase(string name)
		{
			foreach (var m in behaviours.ToArray())
				if (m.started && m.live) Call(m, name);
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		public static void Reset()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			loads.Clear();
			pendingWake = null;
			Running = false;
			Application.isPlaying = false;
			SceneName = null;
			Application.loadedLevelName = null;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Debug.ErrorCount = 0;
			Random.seed = 0;
			AudioListener.volume = 1;
			AudioListener.pause = false;
			PlayerPrefs.Unload();
		}

		internal static void Quit()
		{
			if (!Running) return;
			foreach (var m in behaviours.ToArray())
				if (!m.destroyed) Call(m, "OnApplicationQuit");
			PlayerPrefs.Save();
			Running = false;
		}

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			var op = new AsyncOperation();
			loads.Add((name, additive, op));
			return op;
		}

		static void Load(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered.");
				return;
			}
			if (!additive)
			{
				foreach (var go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
				toDestroy.RemoveAll(o => o.destroyed);
				SceneName = name;
				Application.loadedLevelName = name;
			}
			var wake = pendingWake = new List<Component>();
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			pendingWake = null;
			foreach (var c in wake)
				if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy)
				{
					Wake(c);
					RefreshLive(c as Behaviour);
				}
			Compact();
		}

		// A new component (AddComponent, Instantiate): wakes at once unless a scene builder is running.
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour m) behaviours.Add(m);
			if (pendingWake != null) pendingWake.Add(c);
			else if (c.gameObject.activeInHierarchy)
			{
				Wake(c);
				RefreshLive(c as Behaviour);
			}
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Call(c, "Awake");
		}

		// Brings OnEnable/OnDisable in line with enabled and activeInHierarchy.
		internal static void RefreshLive(Behaviour b)
		{
			if (b == null) return;
			bool live = b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (live == b.live) return;
			b.live = live;
			Call(b, live ? "OnEnable" : "OnDisable");
		}

		// After an activation change: wakes what became active, stops coroutines of what became inactive.
		internal static void Refresh(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (var c in go.components.ToArray())
			{
				if (active && !c.awoken && !Building && !c.destroyed) Wake(c);
				RefreshLive(c as Behaviour);
				if (!active && c is MonoBehaviour m) StopCoroutines(m);
			}
			foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void DestroyLater(Object o)
		{
			if (!toDestroy.Contains(o)) toDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go) Kill(go);
			else if (o is Component c)
			{
				if (c is Transform) Kill(c.gameObject);
				else
				{
					Kill(c);
					c.gameObject.components.Remove(c);
				}
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (var c in go.components.ToArray()) Kill(c);
			go.destroyed = true;
			var parent = go.transform.parent;
			if (parent != null) parent.children.Remove(go.transform);
		}

		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour m) StopCoroutines(m);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.Step();
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines)
				if (co.owner == owner) co.done = true;
		}

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo mi;
			if (methods.TryGetValue((type, name), out mi)) return mi;
			for (var t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[(type, name)] = mi;
			return mi;
		}

		// Calls a callback by name; an IEnumerator result runs as a coroutine; exceptions are logged.
		internal static void Call(Component c, string name)
		{
			var mi = c is MonoBehaviour ? Find(c.GetType(), name) : null;
			if (mi != null) Invoke(c, mi, null);
		}

		internal static void Invoke(Component c, MethodInfo mi, object[] args)
		{
			try
			{
				var ps = mi.GetParameters();
				if (args != null && (args[0] == null ? ps[0].ParameterType.IsValueType : !ps[0].ParameterType.IsInstanceOfType(args[0])))
					args[0] = args[0] == null ? Activator.CreateInstance(ps[0].ParameterType) : Convert.ChangeType(args[0], ps[0].ParameterType, CultureInfo.InvariantCulture);
				var result = mi.Invoke(c, args);
				if (result is IEnumerator e && c is MonoBehaviour m) m.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}
