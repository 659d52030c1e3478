/*
 * Real-time message delivery modes: reliable is 0 and unreliable is 1.
 */
using UnityEngine;


public enum GP_RTM_MessageType  {
	Reliable,
	Unreliable
}
