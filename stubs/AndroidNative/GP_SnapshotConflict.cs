// Stand-in for Stan's Assets Android Native's GP_SnapshotConflict: a save that met a newer stored copy
// written elsewhere; Resolve writes the chosen one.
public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;

	public GP_SnapshotConflict(GP_Snapshot snapshot, GP_Snapshot conflictingSnapshot)
	{
		Snapshot = snapshot;
		ConflictingSnapshot = conflictingSnapshot;
	}

	public void Resolve(GP_Snapshot snapshot)
	{
		GooglePlaySavedGamesManager.instance.ResolveConflict(Snapshot.meta.Title, snapshot);
	}
}
