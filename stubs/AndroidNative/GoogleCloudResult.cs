// Stand-in for Stan's Assets Android Native's GoogleCloudResult: the outcome of a Google cloud-save (app
// state) request. On a conflict stateData and resolvedVersion are the stored copy's.
public class GoogleCloudResult
{
	public bool isSuccess;
	public int stateKey;
	public byte[] stateData;
	public string resolvedVersion;

	public GoogleCloudResult(bool isSuccess, int stateKey)
	{
		this.isSuccess = isSuccess;
		this.stateKey = stateKey;
	}
}
