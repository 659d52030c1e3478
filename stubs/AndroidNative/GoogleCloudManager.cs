// Stand-in for Stan's Assets Android Native's GoogleCloudManager: Google cloud save (app state), one versioned
// file per key under persistentDataPath/GooglePlay/cloud. Results are dispatched on a later frame as events
// "all_states_loaded", "state_updated", "state_conflict", "state_resolved" and "key_deleted", with a
// GoogleCloudResult. An update over a state that changed since this session last saw it is a conflict.
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps each key's data and version in a local file and answers one frame later, where the library
/// hands these requests to Google Play services on the device. A missing file counts as version 0,
/// so a key's first write stores version 1.
/// </summary>
public class GoogleCloudManager : SA_Singleton<GoogleCloudManager>
{
	public Dictionary<int, byte[]> states = new Dictionary<int, byte[]>();

	// The version of each key as this session last saw it.
	Dictionary<int, long> seen = new Dictionary<int, long>();


	public void loadAllStates()
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			if (ok)
			{
				states = new Dictionary<int, byte[]>();
				foreach (string path in Directory.GetFiles(Dir, "state*.bin"))
				{
					int key = int.Parse(Path.GetFileNameWithoutExtension(path).Substring(5));
					long version;
					states[key] = Read(key, out version);
					seen[key] = version;
				}
			}
			dispatch("all_states_loaded", new GoogleCloudResult(ok, -1));
		});
	}

	public void updateState(int stateKey, byte[] data)
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			if (!ok)
			{
				dispatch("state_updated", new GoogleCloudResult(false, stateKey));
				return;
			}
			long version, last;
			byte[] stored = Read(stateKey, out version);
			if (stored != null && seen.TryGetValue(stateKey, out last) && last != version)
			{
				GoogleCloudResult conflict = new GoogleCloudResult(false, stateKey);
				conflict.stateData = stored;
				conflict.resolvedVersion = version.ToString();
				dispatch("state_conflict", conflict);
				return;
			}
			Write(stateKey, data, version + 1);
			dispatch("state_updated", Result(stateKey, data, version + 1));
		});
	}

	public void resolveState(int stateKey, byte[] resolvedData, string resolvedVersion)
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			long version;
			byte[] stored = Read(stateKey, out version);
			if (!ok || stored == null || resolvedVersion != version.ToString())
			{
				dispatch("state_resolved", new GoogleCloudResult(false, stateKey));
				return;
			}
			Write(stateKey, resolvedData, version + 1);
			dispatch("state_resolved", Result(stateKey, resolvedData, version + 1));
		});
	}

	public void deleteState(int stateKey)
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			string path = PathOf(stateKey);
			bool found = ok && File.Exists(path);
			if (found)
				File.Delete(path);
			states.Remove(stateKey);
			seen.Remove(stateKey);
			dispatch("key_deleted", new GoogleCloudResult(found, stateKey));
		});
	}

	GoogleCloudResult Result(int stateKey, byte[] data, long version)
	{
		GoogleCloudResult r = new GoogleCloudResult(true, stateKey);
		r.stateData = data;
		r.resolvedVersion = version.ToString();
		return r;
	}

	void Write(int stateKey, byte[] data, long version)
	{
		using (BinaryWriter w = new BinaryWriter(File.Create(PathOf(stateKey))))
		{
			w.Write(version);
			w.Write(data.Length);
			w.Write(data);
		}
		states[stateKey] = data;
		seen[stateKey] = version;
	}

	static byte[] Read(int stateKey, out long version)
	{
		version = 0;
		string path = PathOf(stateKey);
		if (!File.Exists(path))
			return null;
		using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
		{
			version = r.ReadInt64();
			return r.ReadBytes(r.ReadInt32());
		}
	}

	static string Dir { get { return GooglePlayStorage.Dir("cloud"); } }

	static string PathOf(int stateKey)
	{
		return Path.Combine(Dir, "state" + stateKey + ".bin");
	}
}
