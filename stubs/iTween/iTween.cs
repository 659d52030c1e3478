// Stand-in for iTween (tweening library): MoveTo / ScaleTo / ColorTo add this component to the object, which
// moves, scales or colours it over "time" seconds of Time.deltaTime in Update, with the ease and loop asked
// for. A new tween of the same kind replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, linear, easeOutElastic }
	public enum LoopType { none, pingPong }

	enum Kind { Move, Scale, Color }

	class Run
	{
		public Kind kind;
		public Dictionary<string, object> args;
		public float time;
		public float elapsed;
		public EaseType ease;
		public LoopType loop;
		public bool local;
		public bool started;
		public Vector3 fromVector;
		public Vector3 toVector;
		public Color fromColor;
		public Color toColor;
	}

	readonly List<Run> runs = new List<Run>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Color, args);
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		// Keys are read without regard to case ("easeType" and "easetype" both occur).
		Dictionary<string, object> a = new Dictionary<string, object>();
		foreach (DictionaryEntry entry in args)
			a[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

		Run run = new Run();
		run.kind = kind;
		run.args = a;
		// A missing "time" key throws here, where iTween defaults to one second; keys other than
		// those read in this file, such as delay or oncomplete, are ignored.
		run.time = Convert.ToSingle(a["time"]);
		run.ease = ReadEnum(a, "easetype", EaseType.easeOutExpo);
		run.loop = ReadEnum(a, "looptype", LoopType.none);
		run.local = a.ContainsKey("islocal") && Convert.ToBoolean(a["islocal"]);

		iTween host = target.GetComponent<iTween>();
		if (host == null)
			host = target.AddComponent<iTween>();
		host.runs.RemoveAll(r => r.kind == kind);
		host.runs.Add(run);
		host.enabled = true;
	}

	static T ReadEnum<T>(Dictionary<string, object> a, string key, T fallback) where T : struct
	{
		if (!a.ContainsKey(key))
			return fallback;
		if (a[key] is T)
			return (T)a[key];
		return (T)Enum.Parse(typeof(T), a[key].ToString(), true);
	}

	void Update()
	{
		foreach (Run run in runs.ToArray())
		{
			if (!run.started)
				Begin(run);
			run.elapsed += Time.deltaTime;
			float t = run.time > 0f ? run.elapsed / run.time : 1f;
			if (run.loop == LoopType.pingPong)
			{
				t %= 2f;
				if (t > 1f)
					t = 2f - t;
			}
			else if (t >= 1f)
			{
				t = 1f;
				runs.Remove(run);
			}
			Apply(run, Ease(run.ease, t));
		}
		if (runs.Count == 0)
			enabled = false;
	}

	// The start values are taken on the tween's first frame, from wherever the object is then.
	void Begin(Run run)
	{
		run.started = true;
		Dictionary<string, object> a = run.args;
		switch (run.kind)
		{
		case Kind.Move:
			run.fromVector = run.local ? transform.localPosition : transform.position;
			Vector3 to = a.ContainsKey("position") ? (Vector3)a["position"] : run.fromVector;
			if (a.ContainsKey("x")) to.x = Convert.ToSingle(a["x"]);
			if (a.ContainsKey("y")) to.y = Convert.ToSingle(a["y"]);
			run.toVector = to;
			break;
		case Kind.Scale:
			run.fromVector = transform.localScale;
			run.toVector = (Vector3)a["scale"];
			break;
		case Kind.Color:
			run.fromColor = ReadColor();
			run.toColor = (Color)a["color"];
			break;
		}
	}

	void Apply(Run run, float e)
	{
		switch (run.kind)
		{
		case Kind.Move:
			Vector3 pos = run.fromVector + (run.toVector - run.fromVector) * e;
			if (run.local)
				transform.localPosition = pos;
			else
				transform.position = pos;
			break;
		case Kind.Scale:
			transform.localScale = run.fromVector + (run.toVector - run.fromVector) * e;
			break;
		case Kind.Color:
			WriteColor(Color.Lerp(run.fromColor, run.toColor, e));
			break;
		}
	}

	// Colours the NGUI widget on the object (the play button's background).
	Color ReadColor()
	{
		UIWidget widget = GetComponent<UIWidget>();
		return widget != null ? widget.color : Color.white;
	}

	/// <summary>
	/// Only an NGUI widget is coloured; iTween's ColorTo works on renderer materials, GUI textures
	/// and text, and lights, and leaves a widget unchanged.
	/// </summary>
	void WriteColor(Color color)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = color;
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.linear:
			return t;
		case EaseType.easeOutElastic:
			if (t <= 0f || t >= 1f)
				return t <= 0f ? 0f : 1f;
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
		default:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
