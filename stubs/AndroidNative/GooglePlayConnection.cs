// Stand-in for Stan's Assets Android Native's GooglePlayConnection: the sign-in to Google Play Games.
// connect() passes through STATE_CONNECTING and is connected on a later frame; disconnect() signs out.
using System;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public static event Action<GPConnectionState> ActionConnectionStateChanged;

	// Whether the other Google Play stand-ins answer: they work only while signed in.
	internal static bool Connected { get { return state == GPConnectionState.STATE_CONNECTED; } }

	public void connect()
	{
		if (state == GPConnectionState.STATE_CONNECTED || state == GPConnectionState.STATE_CONNECTING)
			return;
		SetState(GPConnectionState.STATE_CONNECTING);
		NextFrame(() => {
			if (state == GPConnectionState.STATE_CONNECTING)
				SetState(GPConnectionState.STATE_CONNECTED);
		});
	}

	public void disconnect()
	{
		if (state == GPConnectionState.STATE_DISCONNECTED)
			return;
		SetState(GPConnectionState.STATE_DISCONNECTED);
	}

	static void SetState(GPConnectionState newState)
	{
		state = newState;
		if (ActionConnectionStateChanged != null)
			ActionConnectionStateChanged(newState);
	}
}
