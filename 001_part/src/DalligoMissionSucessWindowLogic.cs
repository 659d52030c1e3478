/*
 * Hides its own game object five seconds after Start, through a coroutine started by name.
 */
using UnityEngine;
using System.Collections;

public class DalligoMissionSucessWindowLogic : MonoBehaviour 
{
	void Start()
	{
		StartCoroutine("TaskWindowActive");
	}
	
	private IEnumerator TaskWindowActive()
	{
		yield return new WaitForSeconds(5.0f);
		gameObject.SetActive(false);		
	}
}
