// Stand-in for Stan's Assets Android Native's GP_Snapshot: a Google Play saved game, its meta and its data.
public class GP_Snapshot
{
	public GP_SnapshotMeta meta;
	public string stringData;

	public GP_Snapshot(GP_SnapshotMeta meta, string stringData)
	{
		this.meta = meta;
		this.stringData = stringData;
	}
}
