/*
 * Shows short alert banners that slide in from the left and stack upward. Each ActiveAlert call
 * pushes every banner already listed up by 55 units, snaps the chosen banner to startPos and
 * records the call time. Update eases every listed banner toward x 0, and once a banner is 1.5
 * seconds old it is parked at endPos and dropped. listTransform and listTime are read by the same
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlertWindowLogic : MonoBehaviour {
	
	public static AlertWindowLogic self;
	
	public Transform transformAlertBattery;
	public Transform transformAlertXBattery;
	public Transform transformAlertCloud;
	public Transform transformAlertBomb;
	public Transform transformAlertToySpring;
	public Transform transformAlertWing;
	
	List<Transform> listTransform = new List<Transform>();
	List<float> listTime = new List<float>();
	
	Vector3 startPos = new Vector3(-200.0f , 170.0f , 0.0f);
	Vector3 endPos = new Vector3(500.0f , 170.0f , 0.0f);
	
	
	void Awake ()
	{
		self = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i < listTransform.Count; ++i)
		{
			Vector3 pos = listTransform[i].localPosition;
			// Each frame closes deltaTime*10 of the remaining gap, so the slide slows as it nears
			// x 0; at 60 fps that is about a sixth of the gap per frame.
			pos.x = Mathf.Lerp(pos.x , 0 , Time.deltaTime * 10.0f);
			listTransform[i].localPosition = pos;			
		}
		
		// Walks backward so removing an entry does not shift the entries still to be checked.
		for(int i = listTime.Count - 1; i >= 0; --i)
		{
			if(Time.time - listTime[i] > 1.5f)
			{
				listTime.Remove(listTime[i]);
				// The banner is parked at endPos before it leaves the list, so it stays out of
				// view until its next alert.
				listTransform[i].localPosition = endPos;
				listTransform.Remove(listTransform[i]);
			}
		}
	}
	
	public void ActiveAlert(string alert)
	{
		for(int i = 0; i < listTransform.Count; ++i)
		{
			Vector3 pos = listTransform[i].localPosition;
			pos.y += 55.0f;
			listTransform[i].localPosition = pos;
		}
		
		switch(alert)
		{
		case "Battery0":
			transformAlertBattery.localPosition = startPos;
			listTransform.Add(transformAlertBattery);
			break;
			
		case "Battery1":
		// Battery1 and both trap alerts share one banner.
		case "Trap0":
		case "Trap1":
			transformAlertXBattery.localPosition = startPos;
			listTransform.Add(transformAlertXBattery);
			break;
			
		case "Bomb":
			transformAlertBomb.localPosition = startPos;
			listTransform.Add(transformAlertBomb);
			break;
		case "Cloud":
			transformAlertCloud.localPosition = startPos;
			listTransform.Add(transformAlertCloud);
			break;
		case "Wing":
			transformAlertWing.localPosition = startPos;
			listTransform.Add(transformAlertWing);
			break;
		case "Toyspring":
			transformAlertToySpring.localPosition = startPos;
			listTransform.Add(transformAlertToySpring);
			break;
		}
		
		
		
		listTime.Add(Time.time);
	}
}
