// Stand-in for Stan's Assets Android Native's GP_SpanshotLoadResult: a saved game opened or written.
public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot;

	public GP_SpanshotLoadResult(bool isSuccess, GP_Snapshot snapshot) : base(isSuccess)
	{
		Snapshot = snapshot;
	}
}
