// Stand-in for the Unity engine (host program, not rebuilt): a scene object holding its components,
// active state, messages sent by reflection, and the registry of live objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.Attach(this);
			components.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Matches whole names only; Unity's Find also takes a hierarchy path with slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		// Awake and OnEnable for every component that has become live in the hierarchy.
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToArray())
				if (c is Behaviour b) b.BecameActive();
			foreach (Transform child in transform.Children()) child.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (var c in components.ToArray())
				if (c is Behaviour b) b.BecameInactive();
			foreach (Transform child in transform.Children())
				if (child.gameObject.activeSelfValue) child.gameObject.Deactivate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.BecameActive();
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b) b.Destroyed();
			components.Remove(c);
			c.destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (Transform child in transform.Children()) child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) mb.Call(methodName, value);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { activeSelfValue = activeSelfValue, layer = layer, tag = tag };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyLocal(transform);
			if (parent != null) copy.transform.SetParentRaw(parent);
			foreach (var c in components.Skip(1)) {
				var cc = (Component)c.MemberwiseCloneObject();
				cc.Attach(copy);
				cc.ResetRuntimeState();
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.Children()) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.Children()) child.gameObject.DestroyTree();
			foreach (var c in components.ToArray())
				if (c is Behaviour b) b.Destroyed();
			foreach (var c in components) c.destroyed = true;
			transform.SetParentRaw(null);
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}
}
