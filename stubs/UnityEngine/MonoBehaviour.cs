// Stand-in for the Unity engine (host program, not rebuilt): components, behaviours and the
// MonoBehaviour messages (Awake, OnEnable, Start, Update, ...) and coroutines that the frame loop drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		internal void Attach(GameObject go) { owner = go; }
		internal override string GetName() { return owner.name; }
		internal override void SetName(string value) { owner.name = value; }
		internal virtual void ResetRuntimeState() { destroyed = false; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awoken, started, live;

		public bool enabled
		{
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				enabledValue = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				live = value;
				OnMessage(value ? "OnEnable" : "OnDisable");
			}
		}

		internal override void ResetRuntimeState() { base.ResetRuntimeState(); awoken = started = live = false; }
		internal virtual void OnMessage(string name) { }

		internal void BecameActive()
		{
			if (destroyed) return;
			if (!awoken) {
				awoken = true;
				Engine.behaviours.Add(this);
				OnMessage("Awake");
				if (destroyed || !gameObject.activeInHierarchy) return;
			}
			if (enabledValue && !live) { live = true; OnMessage("OnEnable"); }
		}

		internal virtual void BecameInactive()
		{
			if (!live) return;
			live = false;
			OnMessage("OnDisable");
		}

		internal void Destroyed()
		{
			if (destroyed) return;
			BecameInactive();
			if (awoken) OnMessage("OnDestroy");
			destroyed = true;
			Engine.behaviours.Remove(this);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal bool done;
		internal float resumeAt;
		internal int resumeFrame;
		internal object waitFor;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override void ResetRuntimeState() { base.ResetRuntimeState(); coroutines = new List<Coroutine>(); }

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		// Calls a message by name, private methods included; an IEnumerator result runs as a coroutine.
		internal void Call(string name, object arg)
		{
			var m = Method(GetType(), name);
			if (m == null) return;
			object result;
			try {
				result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg ?? DefaultOf(m.GetParameters()[0].ParameterType) });
			}
			catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine) StartCoroutine(routine);
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal override void OnMessage(string name) { Call(name, null); }

		internal override void BecameInactive()
		{
			base.BecameInactive();
			foreach (var c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Method(GetType(), methodName);
			// A method name that does not exist throws here; Unity logs an error and starts
			// nothing.
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			var co = new Coroutine { methodName = methodName };
			co.stack.Push(routine);
			// On an inactive object this returns a coroutine that is already done and logs
			// nothing; Unity logs an error and starts nothing.
			if (!gameObject.activeInHierarchy) { co.done = true; return co; }
			coroutines.Add(co);
			Engine.Advance(this, co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in coroutines.ToArray())
				if (c.methodName == methodName) { c.done = true; coroutines.Remove(c); }
		}
	}
}
