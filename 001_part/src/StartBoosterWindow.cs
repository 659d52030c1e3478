/*
 * Waits until the game state is START, keeps the window for 6 seconds, then slides it left toward
 * x = -1000 and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class StartBoosterWindow : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        StartCoroutine("TaskWindwoMove");
	}

    IEnumerator TaskWindwoMove()
    {
        do
        {            
            // The state is checked once per frame until it becomes START.
            if (RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START)
            {
                yield return null;
                continue;
            }
            break;
        } while (true);

        // 6초가 되면 윈도우 바가 없어진다
        yield return new WaitForSeconds(6.0f);

        Vector3 pos = transform.localPosition;

        while(pos.x > -1000+0.01f)
        {
            // Each frame covers a fraction of the gap, so the slide slows down. At 60 fps the
            // factor is 0.05, and x = 0 moves to -50. The loop stops within 0.01 of -1000.
            pos.x = Mathf.Lerp(pos.x, -1000, Time.deltaTime * 3f);
            transform.localPosition = pos;
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
