/*
 * Connection states valued 0 to 3, rising from unconfigured through disconnected and connecting to
 * connected.
 */
using UnityEngine;

public enum GPConnectionState {
	/// <summary>
	/// Plugin classes are not instantiated
	/// probably due to missing AndroidMenifest.xml configuration
	/// </summary>
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}
