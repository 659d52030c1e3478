/*
 * Right trap door that opens once the car's magnetic point comes within Speed / 4 (5 × Speed /
 * 20). It slides locally to x 2.7 over 0.2 s and shows dust for a second. Then it snaps back to x
 * 0.7 and re-arms.
 */
using UnityEngine;
using System.Collections;

public class TrapDoorRAILogic : MonoBehaviour {

	public GameObject objectDust;
	
	private bool activeObject;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// At Speed 40 the range is 10 units.
		if(!activeObject && Vector3.Distance(RunCarLogic.self.objectMagneticPoint.transform.position, transform.position) < 5.0f * RunCarLogic.self.Speed / 20.0f)
		{
			activeObject= true;
			iTween.MoveTo(gameObject ,iTween.Hash("islocal" , true ,  "x" , 2.7f , "easeType" , "linear" ,"loopType" , "none" , "time" , 0.2f)) ;
			StartCoroutine("TaskTrapDust");
		}
	}

	IEnumerator TaskTrapDust()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject objectEffect = Instantiate(objectDust);
		objectEffect.transform.parent =transform;
		objectEffect.transform.localPosition = Vector3.zero;
		
		yield return new WaitForSeconds(1.0f);	
		Destroy(objectEffect);
		transform.localPosition = new Vector3(0.7f , 0.0f , 0.0f);
		activeObject = false;
	}
}
