// Stand-in for Stan's Assets Android Native's GooglePlaySavedGamesManager: Google Play saved games, one file
// per snapshot under persistentDataPath/GooglePlay/snapshots. Results arrive on a later frame. A save over a
// snapshot that changed since this session last read or wrote it raises ActionConflict.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Unlike Google Play, which keeps snapshots on its servers across the player's devices, this stub
/// keeps them in files on this device, so a conflict comes only from a snapshot file changed
/// outside this session.
/// </summary>
public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
	class Stored
	{
		public string Title { get; set; }
		public string Description { get; set; }
		public long LastModifiedTimestamp { get; set; }
		public string Data { get; set; }
	}

	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
	public static event Action<GP_DeleteSnapshotResult> ActionGameSaveRemoved;
	public static event Action<GP_SnapshotConflict> ActionConflict;
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;

	public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

	// The version (timestamp) of each snapshot as this session last saw it.
	Dictionary<string, long> seen = new Dictionary<string, long>();


	public void LoadAvailableSavedGames()
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			if (ok)
			{
				AvailableGameSaves = new List<GP_SnapshotMeta>();
				foreach (string path in Directory.GetFiles(Dir, "*.json"))
				{
					AvailableGameSaves.Add(Read(path).meta);
				}
				AvailableGameSaves.Sort((a, b) => string.CompareOrdinal(a.Title, b.Title));
			}
			if (ActionAvailableGameSavesLoaded != null)
				ActionAvailableGameSavesLoaded(new GooglePlayResult(ok));
		});
	}

	public void LoadSpanshotByName(string name)
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			GP_Snapshot s = ok ? Read(PathOf(name)) : null;
			if (s != null)
				seen[name] = s.meta.LastModifiedTimestamp;
			if (ActionGameSaveLoaded != null)
				ActionGameSaveLoaded(new GP_SpanshotLoadResult(s != null, s ?? Empty(name)));
		});
	}

	/// <summary>
	/// coverImage and progressValue are ignored and not stored, though Google Play keeps both in
	/// the snapshot's metadata.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long progressValue)
	{
		bool ok = GooglePlayConnection.Connected;
		GP_Snapshot ours = new GP_Snapshot(new GP_SnapshotMeta(name, description, Now()), data);
		NextFrame(() => {
			if (!ok)
			{
				if (ActionGameSaveResult != null)
					ActionGameSaveResult(new GP_SpanshotLoadResult(false, ours));
				return;
			}
			GP_Snapshot stored = Read(PathOf(name));
			long last;
			if (stored != null && seen.TryGetValue(name, out last) && last != stored.meta.LastModifiedTimestamp)
			{
				if (ActionConflict != null)
					ActionConflict(new GP_SnapshotConflict(ours, stored));
				return;
			}
			Write(ours, stored);
		});
	}

	internal void ResolveConflict(string name, GP_Snapshot chosen)
	{
		NextFrame(() => {
			GP_SnapshotMeta meta = new GP_SnapshotMeta(name, chosen.meta.Description, Now());
			Write(new GP_Snapshot(meta, chosen.stringData), Read(PathOf(name)));
		});
	}

	public void DeleteSpanshotByName(string name)
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			string path = PathOf(name);
			bool found = ok && File.Exists(path);
			if (found)
				File.Delete(path);
			seen.Remove(name);
			if (ActionGameSaveRemoved != null)
				ActionGameSaveRemoved(new GP_DeleteSnapshotResult(found, name));
		});
	}

	void Write(GP_Snapshot s, GP_Snapshot stored)
	{
		// A newer version than the stored one, even within the same millisecond.
		if (stored != null && s.meta.LastModifiedTimestamp <= stored.meta.LastModifiedTimestamp)
			s.meta.LastModifiedTimestamp = stored.meta.LastModifiedTimestamp + 1;
		Stored st = new Stored();
		st.Title = s.meta.Title;
		st.Description = s.meta.Description;
		st.LastModifiedTimestamp = s.meta.LastModifiedTimestamp;
		st.Data = s.stringData;
		File.WriteAllText(PathOf(s.meta.Title), JsonSerializer.Serialize(st));
		seen[s.meta.Title] = s.meta.LastModifiedTimestamp;
		if (ActionGameSaveResult != null)
			ActionGameSaveResult(new GP_SpanshotLoadResult(true, s));
	}

	static GP_Snapshot Read(string path)
	{
		if (!File.Exists(path))
			return null;
		Stored st = JsonSerializer.Deserialize<Stored>(File.ReadAllText(path));
		return new GP_Snapshot(new GP_SnapshotMeta(st.Title, st.Description, st.LastModifiedTimestamp), st.Data);
	}

	static GP_Snapshot Empty(string name)
	{
		return new GP_Snapshot(new GP_SnapshotMeta(name, "", 0), "");
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	static string Dir { get { return GooglePlayStorage.Dir("snapshots"); } }

	static string PathOf(string name)
	{
		return Path.Combine(Dir, name + ".json");
	}
}
