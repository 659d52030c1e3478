/*
 * Trap that reacts to the car's magnetic point with a range that scales with speed. Within 2.5 ×
 * Speed it bounces to y 3, and within Speed it drops to y 0 and triggers. Once triggered, it
 * spawns dust 0.2 s later, removes the dust after another second and then re-arms.
 */
using UnityEngine;
using System.Collections;

public class TrapAILogic : MonoBehaviour {
	
	public GameObject objectDust;
	
	private bool activeObject;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Example: at Speed 40 the trap fires within 40 units and rises within 100.
		if(!activeObject && Vector3.Distance(RunCarLogic.self.objectMagneticPoint.transform.position, transform.position) < 20.0f * RunCarLogic.self.Speed / 20.0f)
		{
			activeObject= true;
			iTween.MoveTo(gameObject , iTween.Hash("y" , 0 , "easeType" , "easeOutElastic" ,"loopType" , "none" , "time" , 0.2f)) ;
			StartCoroutine("TaskTrapDust");
		}else if(!activeObject && Vector3.Distance(RunCarLogic.self.objectMagneticPoint.transform.position, transform.position) < 50.0f * RunCarLogic.self.Speed / 20.0f){
			iTween.MoveTo(gameObject , iTween.Hash("y" , 3 , "easeType" , "easeOutElastic" ,"loopType" , "none" , "time" , 0.2f)) ;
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
		
		activeObject = false;
	}
}
