// Stand-in for Stan's Assets Android Native's real-time message: the bytes one participant sent.
public class GP_RTM_Network_Package
{
	public byte[] buffer;

	public GP_RTM_Network_Package(byte[] buffer)
	{
		this.buffer = buffer;
	}
}
