/*
 * A score pop-up anchored at a place in the world (the horn's score at the first trap it broke):
 * hudObject, holding the text the caller has just set, is shown at the anchor, rises by riseHeight
 * over showTime seconds and is hidden again.
 */
using System.Collections;
using UnityEngine;

public class HudBTMLogic2 : MonoBehaviour
{
	public GameObject hudObject;
	public float riseHeight = 2.0f;
	public float showTime = 1.0f;

	public void Add(Transform anchor)
	{
		StopCoroutine("TaskShow");
		StartCoroutine("TaskShow", anchor.position);
	}

	IEnumerator TaskShow(Vector3 start)
	{
		hudObject.SetActive(true);

		float elapsed = 0.0f;
		while (elapsed < showTime)
		{
			hudObject.transform.position = start + Vector3.up * (riseHeight * elapsed / showTime);
			elapsed += Time.deltaTime;
			yield return null;
		}

		hudObject.SetActive(false);
	}
}
