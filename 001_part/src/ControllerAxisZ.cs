/*
 * Holds one public Transform field, normalTracker, and runs no per-frame logic.
 */
using UnityEngine;

public class ControllerAxisZ : MonoBehaviour 
{
	public Transform normalTracker;

	void Start ()
	{			
	}

	void Update ()
	{		
	}
}
