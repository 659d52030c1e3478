/*
 * Drives its object (the player's or the bot's car) along the waypoints of a DallatraPathManager at
 * the speed its owner sets with ChangeSpeedByOut, from GameStart on. currentPoint is the index of the
 * waypoint being driven to and maxPoint the path's count, so currentPoint reaches maxPoint at the end
 * of the path; the owner hands on the next piece's path (SetPath) two points before that, and the
 * points still ahead on the old path are driven first. With no path, both are 0, which asks for a
 * path at once. The car turns smoothly to face where it goes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DallatraMove : MonoBehaviour
{
	[HideInInspector]
	public int currentPoint;
	[HideInInspector]
	public int maxPoint;
	/// <summary>
	/// True: the next SetPath drives on from where the car is to the path's first point. False: the
	/// car is put on the first point at once (a continued run starting on a new road).
	/// </summary>
	[HideInInspector]
	public bool moveToPath = true;

	public float turnSpeed = 10.0f;

	DallatraPathManager path;
	readonly List<Vector3> pointsAhead = new List<Vector3>();
	float speed;
	bool started;

	public void SetPath(DallatraPathManager nextPath)
	{
		pointsAhead.Clear();
		if (moveToPath && path != null)
		{
			for (int i = currentPoint; i < maxPoint; i++)
			{
				pointsAhead.Add(path.GetPoint(i));
			}
		}

		path = nextPath;
		currentPoint = 0;
		maxPoint = path.Count;

		if (!moveToPath)
		{
			transform.position = path.GetPoint(0);
			transform.rotation = Quaternion.LookRotation(path.GetPoint(1) - transform.position);
			currentPoint = 1;
		}
	}

	public void GameStart()
	{
		started = true;
	}

	public void ChangeSpeedByOut(float value)
	{
		speed = value;
	}

	void Update()
	{
		if (!started || path == null) return;

		float step = speed * Time.deltaTime;
		Vector3 heading = Vector3.zero;

		while (step > 0.0f && (pointsAhead.Count > 0 || currentPoint < maxPoint))
		{
			Vector3 position = transform.position;
			Vector3 point = pointsAhead.Count > 0 ? pointsAhead[0] : path.GetPoint(currentPoint);
			Vector3 delta = point - position;
			float distance = delta.magnitude;

			if (distance > 0.0001f)
			{
				heading = delta / distance;
			}

			if (distance <= step)
			{
				transform.position = point;
				step -= distance;
				if (pointsAhead.Count > 0) pointsAhead.RemoveAt(0);
				else currentPoint++;
			}
			else
			{
				transform.position = position + heading * step;
				step = 0.0f;
			}
		}

		if (heading != Vector3.zero)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(heading), Mathf.Clamp01(Time.deltaTime * turnSpeed));
		}
	}
}
