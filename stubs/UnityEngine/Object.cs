// Stand-in for the Unity engine's Object (base of every engine object), written for this project from the way the game calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { if (obj != null) Player.DestroyLater(obj); }
		public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			var all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Player.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Clone(go, null);
			if (original is Component c) return Clone(c.gameObject, c);
			var copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Instantiate(original);
			var t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		// Deep copy of the object tree: new components of the same types, serialized fields copied and
		// references into the tree pointed at the copies; then Awake on the active copies.
		static Object Clone(GameObject original, Component want)
		{
			var map = new Dictionary<Object, Object>();
			var root = CopyTree(original, map);
			root.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			foreach (var pair in map)
				if (pair.Value is Component c) Player.Added(c);
			return want != null ? map[want] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelf = src.activeSelf;
			var s = src.transform;
			go.transform.localPosition = s.localPosition;
			go.transform.localRotation = s.localRotation;
			go.transform.localScale = s.localScale;
			map[src] = go;
			map[s] = go.transform;
			foreach (var c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in s.children)
				CopyTree(child.gameObject, map).transform.SetParentLocal(go.transform);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabledField = b.enabledField;
			for (var t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serialized(f))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Serialized(FieldInfo f)
		{
			var t = f.FieldType;
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
				&& (!t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (v is Object o) return o != null && map.TryGetValue(o, out mapped) ? mapped : v;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Objects of plain classes are returned as they are, so a serializable class field
			// ends up shared by the original and the copy, whereas Unity gives the copy its own
			// instance.
			return v;
		}
	}
}
