// Stand-in for Stan's Assets Android Native's GP_DeleteSnapshotResult: a saved game deleted (or not found).
public class GP_DeleteSnapshotResult : GooglePlayResult
{
	public string SnapshotId;

	public GP_DeleteSnapshotResult(bool isSuccess, string snapshotId) : base(isSuccess)
	{
		SnapshotId = snapshotId;
	}
}
