using UnityEngine;

/// <summary>
/// Holder for the ready window; it has no behaviour of its own.
/// </summary>
public class PitinReadyWindowLogic : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
