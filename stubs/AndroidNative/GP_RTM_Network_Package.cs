// Stand-in for Stan's Assets Android Native's real-time message: the bytes one participant sent.
public class GP_RTM_Network_Package
{
	public string participantId;
	public byte[] buffer;

	public GP_RTM_Network_Package(string participantId, byte[] buffer)
	{
		this.participantId = participantId;
		this.buffer = buffer;
	}
}
