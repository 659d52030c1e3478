/*
 * Opens and closes the window it sits on (the result window, the pit machine). PlayForward shows the
 * window and grows it from nothing to its own scale in time seconds; PlayReverse shrinks it back to
 * nothing, leaving it active so that the window's own tasks run on.
 */
using System.Collections;
using UnityEngine;

public class DallatraUIButtonPlayAnimation : MonoBehaviour
{
	public float time = 0.5f;

	Vector3 openScale;

	void Awake()
	{
		openScale = transform.localScale;
	}

	public void PlayForward(int index)
	{
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		Play(openScale);
	}

	public void PlayReverse(int index)
	{
		Play(Vector3.zero);
	}

	void Play(Vector3 to)
	{
		StopCoroutine("TaskScale");
		StartCoroutine("TaskScale", to);
	}

	IEnumerator TaskScale(Vector3 to)
	{
		Vector3 from = transform.localScale;
		for (float elapsed = 0.0f; elapsed < time; elapsed += Time.deltaTime)
		{
			transform.localScale = Vector3.Lerp(from, to, elapsed / time);
			yield return null;
		}
		transform.localScale = to;
	}
}
