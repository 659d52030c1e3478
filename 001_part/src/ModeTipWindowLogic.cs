/*
 * Each time the window is enabled, it hides every entry in objectTips and then shows exactly one,
 * picked at random.
 */
using UnityEngine;

public class ModeTipWindowLogic : MonoBehaviour {

	public GameObject[] objectTips;

	// Use this for initialization
	void Start () {
	
	}


	void OnEnable(){
		for(int i = 0; i< objectTips.Length; i++){
			objectTips[i].SetActive(false);
		}
		int randNumber = Random.Range(0, objectTips.Length);
		
		objectTips[randNumber].SetActive(true);
	}
}
