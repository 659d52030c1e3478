// Stand-in for the Unity engine (host program, not rebuilt): the base of every engine object, with
// Unity's null semantics (a destroyed object compares equal to null and tests false), cloning,
// destruction and lookup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string nameValue;
		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return nameValue; }
		internal virtual void SetName(string value) { nameValue = value; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void print(object message) { Debug.Log(message); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Clone(original);
			var t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		static Object Clone(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Component c) return ((GameObject)Clone(c.gameObject)).GetComponent(c.GetType());
			if (!(original is GameObject go)) { var o = (Object)original.MemberwiseCloneObject(); o.name = original.name + "(Clone)"; return o; }
			var map = new Dictionary<Object, Object>();
			var copy = go.CloneTree(null, map);
			copy.name = go.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component comp && !(comp is Transform)) Remap(comp, map);
			copy.Activate();
			return copy;
		}

		internal object MemberwiseCloneObject() { return MemberwiseClone(); }

		// Fields that point into the cloned hierarchy point into the copy, as in Unity.
		static void Remap(Component comp, Dictionary<Object, Object> map)
		{
			// Only fields holding a single object or an object array are remapped, and only on
			// types below Component; a List of objects keeps pointing at the original, unlike
			// Unity, which remaps serialized lists too.
			for (var type = comp.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(comp);
					if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(comp, m);
					else if (v is Object[] arr && arr.Length > 0) {
						var a = (Object[])arr.Clone();
						for (int i = 0; i < a.Length; ++i)
							if (a[i] != null && map.TryGetValue(a[i], out var mi)) a[i] = mi;
						f.SetValue(comp, a);
					}
				}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			// Outside a frame, a Destroy with no delay takes effect at once; Unity always defers
			// Destroy to the end of the current frame.
			if (t > 0f || Engine.inFrame) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else DestroyImmediate(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var go in Engine.objects.ToArray())
				if (go.activeInHierarchy) found.AddRange(go.components.OfType<T>());
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.objects.ToArray())
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType(go)) return go;
					var c = go.GetComponent(type);
					if (c != null) return c;
				}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
