// Stand-in for NGUI's UILocalize (UI toolkit): puts the text of its key on the UILabel beside it on Start,
// and again when the key or the language changes.
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	static List<UILocalize> live = new List<UILocalize>();

	string mKey;
	bool started;

	public string key
	{
		get { return mKey; }
		set
		{
			mKey = value;
			if (started) Localize();
		}
	}

	void OnEnable()
	{
		live.Add(this);
		if (started) Localize();
	}

	void OnDisable()
	{
		live.Remove(this);
	}

	void Start()
	{
		started = true;
		Localize();
	}

	void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(mKey))
			label.text = Localization.instance.Get(mKey);
	}

	// Called by Localization when currentLanguage changes.
	internal static void LocalizeAll()
	{
		foreach (UILocalize l in live.ToArray())
			if (l != null && l.started) l.Localize();
	}
}
