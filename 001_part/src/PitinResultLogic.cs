/*
 * SetDecision shows the decision sprite at the given index, and a coroutine hides it after 1.5
 * seconds. An index outside objectSpriteArray throws.
 */
using UnityEngine;
using System.Collections;

public class PitinResultLogic : MonoBehaviour
{
    public GameObject[] objectSpriteArray;
        
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetDecision(int decision)
    {
        objectSpriteArray[decision].SetActive(true);
        
        // Each call starts its own timer. Two calls for one index within 1.5 seconds hide the
        // sprite when the first timer ends.
        StartCoroutine("TaskDecisionEffect", decision);
    }

    System.Collections.IEnumerator TaskDecisionEffect(int decision)
    {
        yield return new WaitForSeconds(1.5f);

        objectSpriteArray[decision].SetActive(false);
    }
}
