// Stand-in for NGUI's Localization (UI toolkit): serves texts by key from Resources/Localization.txt,
// a CSV whose header is KEY,English,Korean; the column is picked by currentLanguage.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	// The title scene holds one; a caller that comes first finds it, or gets a new one.
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new GameObject("Localization").AddComponent<Localization>();
			return mInstance;
		}
	}

	public string startingLanguage = "English";

	string[] mColumns;
	Dictionary<string, string[]> mTable;

	// The game never changes the language it starts in.
	public string currentLanguage
	{
		get { return startingLanguage; }
	}

	void Awake()
	{
		if (mInstance == null) mInstance = this;
		if (mInstance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	// Unknown keys come back as the key itself.
	public string Get(string key)
	{
		if (mTable == null) Load();
		string[] row;
		if (!mTable.TryGetValue(key, out row)) return key;
		return row[System.Array.IndexOf(mColumns, currentLanguage)];
	}

	void Load()
	{
		mTable = new Dictionary<string, string[]>();
		mColumns = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		string[] lines = asset.text.Split('\n');
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0) continue;
			if (mColumns.Length == 0)
			{
				mColumns = line.Split(',');
				continue;
			}
			string[] row = line.Split(new char[] { ',' }, mColumns.Length);
			mTable[row[0]] = row;
		}
	}
}
