// Stand-in for NGUI's UILocalize (UI toolkit): puts the text of its key on the UILabel beside it on Start,
// and again when the key changes or it is enabled again.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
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
		if (started) Localize();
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
}
