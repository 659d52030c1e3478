/*
 * Opens and closes the window it sits on (the result window, the pit machine). PlayForward shows the
 * window and grows it from nothing to its own scale in time seconds; PlayReverse shrinks it back to
 * nothing, leaving it active so that the window's own tasks run on. The index picks the window's
 * clip in clipNames, played forward or backward on its Animation when the scene gives one.
 */
using System.Collections;
using UnityEngine;

public class DallatraUIButtonPlayAnimation : MonoBehaviour
{
	public string[] clipNames = new string[0];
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
		Play(index, 1.0f, openScale);
	}

	public void PlayReverse(int index)
	{
		if (!gameObject.activeInHierarchy) return;

		Play(index, -1.0f, Vector3.zero);
	}

	void Play(int index, float speed, Vector3 to)
	{
		Animation animation = GetComponent<Animation>();
		if (animation != null && index >= 0 && index < clipNames.Length)
		{
			animation[clipNames[index]].speed = speed;
			animation.Play(clipNames[index]);
		}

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
