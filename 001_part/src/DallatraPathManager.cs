/*
 * The waypoints of a track piece's path (the Dalligo/Waypoint/*Path prefabs): its child transforms in
 * their order. Points are read in world space when asked, so they follow the piece wherever
 * RunTrackLogic places it.
 */
using UnityEngine;

public class DallatraPathManager : MonoBehaviour
{
	public int Count
	{
		get { return transform.childCount; }
	}

	public Vector3 GetPoint(int index)
	{
		return transform.GetChild(index).position;
	}
}
