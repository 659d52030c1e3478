/*
 * Sends a copy of a label (the event score, the best-entry bonus) flying from where it stands to this
 * HUD spot in flyTime seconds, shrinking on the way; the copy is removed on arrival.
 */
using System.Collections;
using UnityEngine;

public class HudBTMLogic3 : MonoBehaviour
{
	public float flyTime = 0.4f;

	public void Add(Transform from)
	{
		GameObject copy = Instantiate(from.gameObject, from.position, from.rotation) as GameObject;
		copy.transform.parent = transform.parent;
		copy.transform.position = from.position;
		copy.transform.localScale = from.localScale;
		StartCoroutine(TaskFly(copy.transform, from.position, from.localScale));
	}

	IEnumerator TaskFly(Transform copy, Vector3 start, Vector3 scale)
	{
		float elapsed = 0.0f;
		while (elapsed < flyTime)
		{
			float rate = elapsed / flyTime;
			copy.position = Vector3.Lerp(start, transform.position, rate);
			copy.localScale = Vector3.Lerp(scale, scale * 0.5f, rate);
			elapsed += Time.deltaTime;
			yield return null;
		}

		Destroy(copy.gameObject);
	}
}
