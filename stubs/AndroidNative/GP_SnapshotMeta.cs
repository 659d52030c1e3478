// Stand-in for Stan's Assets Android Native's GP_SnapshotMeta: the description of a Google Play saved game.
public class GP_SnapshotMeta
{
	public string Title;
	public string Description;
	public long LastModifiedTimestamp;

	public GP_SnapshotMeta(string title, string description, long lastModifiedTimestamp)
	{
		Title = title;
		Description = description;
		LastModifiedTimestamp = lastModifiedTimestamp;
	}
}
