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
			{
				mInstance = Object.FindObjectOfType<Localization>();
				if (mInstance == null)
					mInstance = new GameObject("Localization").AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	public string startingLanguage = "English";

	string mLanguage;
	string[] mColumns;
	Dictionary<string, string[]> mTable;

	public string currentLanguage
	{
		get { return string.IsNullOrEmpty(mLanguage) ? startingLanguage : mLanguage; }
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			UILocalize.LocalizeAll();
		}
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

	// Unknown keys come back as the key itself; a blank cell falls back to the first language.
	public string Get(string key)
	{
		if (mTable == null) Load();
		string[] row;
		if (string.IsNullOrEmpty(key) || !mTable.TryGetValue(key, out row)) return key;
		int col = System.Array.IndexOf(mColumns, currentLanguage);
		if (col < 1 || col >= row.Length || string.IsNullOrEmpty(row[col])) col = 1;
		return col < row.Length ? row[col] : key;
	}

	void Load()
	{
		mTable = new Dictionary<string, string[]>();
		mColumns = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null)
		{
			Debug.Log("Localization: Resources/Localization not found");
			return;
		}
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
