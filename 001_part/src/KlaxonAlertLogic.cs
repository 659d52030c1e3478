/*
 * Each enable during START plays a one-shot alert; otherwise the object switches itself off. After
 * 0.2s the color tween joins the position tween, and after 1.5s more both reset and the object
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class KlaxonAlertLogic : MonoBehaviour {
	void OnEnable () {
        if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START)
            StartCoroutine("TaskKlaxonAlert");
        else
            gameObject.SetActive(false);
	}

    IEnumerator TaskKlaxonAlert()
    {
        GetComponent<TweenPosition>().PlayForward();
        yield return new WaitForSeconds(0.2f);
        GetComponent<TweenColor>().PlayForward();
        yield return new WaitForSeconds(1.5f);
        GetComponent<TweenColor>().Reset();
        GetComponent<TweenPosition>().Reset();
        gameObject.SetActive(false);
    }
}
