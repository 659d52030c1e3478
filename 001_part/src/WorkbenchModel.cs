/*
 * The car on the workbench of the assembly scene (scene_mandlgo). Its parts are its child transforms
 * (a model without children is one part, itself); they start taken off, lifted and spread out from
 * their places. Assemble(part) puts one part back (the player's tap), AssembleAT() puts back all that
 * remain one after another (the auto button); each part slides home in attachTime seconds, and
 * completedAssemble turns true once every part is home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorkbenchModel : MonoBehaviour
{
	[HideInInspector]
	public bool completedAssemble;

	public float spread = 3.0f;
	public float attachTime = 0.3f;

	readonly List<Transform> parts = new List<Transform>();
	readonly List<Vector3> places = new List<Vector3>();
	readonly List<bool> taken = new List<bool>();
	int placedCount;
	bool auto;

	void Awake()
	{
		foreach (Transform child in transform)
		{
			parts.Add(child);
		}
		if (parts.Count == 0)
		{
			parts.Add(transform);
		}

		for (int i = 0; i < parts.Count; i++)
		{
			Vector3 place = parts[i].localPosition;
			Vector3 outward = place;
			outward.y = 0.0f;
			outward = outward.sqrMagnitude > 0.0001f ? outward.normalized : Quaternion.Euler(0, 360.0f * i / parts.Count, 0) * Vector3.forward;

			places.Add(place);
			taken.Add(false);
			parts[i].localPosition = place + (outward + Vector3.up) * spread;
		}
	}

	void Start()
	{
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.DETACH);
	}

	// Puts back the part that is, or holds, the given transform, unless it is back already.
	public void Assemble(Transform part)
	{
		if (completedAssemble || auto) return;

		for (Transform t = part; t != null; t = t.parent)
		{
			int i = parts.IndexOf(t);
			if (i >= 0 && !taken[i])
			{
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.SELECT);
				StartCoroutine(TaskAttach(i));
				return;
			}
		}
	}

	public void AssembleAT()
	{
		if (completedAssemble || auto) return;

		auto = true;
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.AUTOMAKE);
		StartCoroutine(TaskAuto());
	}

	IEnumerator TaskAuto()
	{
		for (int i = 0; i < parts.Count; i++)
		{
			if (taken[i]) continue;

			yield return StartCoroutine(TaskAttach(i));
		}
	}

	IEnumerator TaskAttach(int index)
	{
		taken[index] = true;

		Transform part = parts[index];
		Vector3 start = part.localPosition;
		float elapsed = 0.0f;
		while (elapsed < attachTime)
		{
			part.localPosition = Vector3.Lerp(start, places[index], elapsed / attachTime);
			elapsed += Time.deltaTime;
			yield return null;
		}
		part.localPosition = places[index];

		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGOATTACH, 0);
		placedCount++;

		if (placedCount == parts.Count)
		{
			completedAssemble = true;
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.FINALASSEM);
		}
	}
}
