// Stand-in for Stan's Assets Android Native's GooglePlayResult: the outcome of a Google Play request.
public class GooglePlayResult
{
	public bool isSuccess;

	public GooglePlayResult(bool isSuccess)
	{
		this.isSuccess = isSuccess;
	}
}
