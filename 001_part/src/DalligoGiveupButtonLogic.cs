/*
 * Give-up button: ends the run through RunMainLogic.GameOverByGiveup, restores normal time and
 * moves its parent window off screen. After a zero-second wait it deactivates the window and
 * returns it to the origin for the next time it opens.
 */
using UnityEngine;
using System.Collections;

public class DalligoGiveupButtonLogic : MonoBehaviour {

	public RunMainLogic mainLogic;
	
	public GameObject parentWindow;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		mainLogic.GameOverByGiveup();
		Time.timeScale = 1.0f;
		parentWindow.transform.localPosition = new Vector3(0.0f , 1000.0f , 0.0f);
		StartCoroutine("TaskResultCall");
	}
	
	IEnumerator TaskResultCall()
	{
		yield return new WaitForSeconds(0.0f);
		parentWindow.SetActive(false);
		parentWindow.transform.localPosition = Vector3.zero;
	}
}
