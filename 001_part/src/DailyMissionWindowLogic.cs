/*
 * Shows the time left until local midnight in a label every frame.
 */
using UnityEngine;

public class DailyMissionWindowLogic : MonoBehaviour {
	public GameObject objectTimeLable;
	private System.DateTime midnightTime;
	
	// Use this for initialization
	void Start () {
		midnightTime = System.DateTime.Today.AddDays(1);
	}
	
	// Update is called once per frame
	void Update () {
		// Once midnight passes, the target moves to the next midnight, so the countdown restarts
		// each day.
		if (System.DateTime.Now >= midnightTime) midnightTime = System.DateTime.Today.AddDays(1);
		System.TimeSpan timeGap = midnightTime.Subtract(System.DateTime.Now);
		string strHourMinSec = string.Format("{0}", timeGap);
		// TimeSpan's default text looks like 05:12:30.1234567, so the first 8 characters keep
		// hours, minutes and seconds.
		objectTimeLable.GetComponent<UILabel>().text = strHourMinSec.Substring(0, 8);
		Debug.Log(" ts " + timeGap);
		Debug.Log(" ts " + timeGap.TotalSeconds);
	}
}
