/*
 * A horn button with a cooldown, hidden by deactivating its parent for mission numbers below 6. A
 * press in the START state sounds the horn, counts it, disables the button and starts
 * TaskProgressBar. That task fills the bar over the cooldown, re-enables the button, shows the
 * alert and flashes the alarm sprite.
 */
using UnityEngine;

public class KlaxonButtonLogic : MonoBehaviour
{
    public UIProgressBar	progressBar;

    public UISprite			spriteAlarm;
    public GameObject       objectAlert;

	// Use this for initialization
	void Start ()
    {
        // The same mission check is in OnEnable, so the parent is hidden whether the button starts
        // active or is enabled later.
        if(AppGlobal.self.MissionNumber < 6)
        {
            transform.parent.gameObject.SetActive(false);
            return;
        }

        if(AppGlobal.self.controllerType == 0)
        {
            GameObject klaxonWindow = GameObject.Find("KlaxonWindow");
            if(klaxonWindow)
            {
                // Only y changes, to 260; x and z keep their values.
                klaxonWindow.transform.localPosition = new Vector3(klaxonWindow.transform.localPosition.x, 260f, klaxonWindow.transform.localPosition.z);
            }
        }        
	}

    void OnPress(bool pressed)
    {
        if (RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START)
        {
            if (GetComponent<UIButton>().isEnabled)
            {
                // Only the press-down event sounds the horn. The disabled button then blocks
                // further presses until TaskProgressBar re-enables it.
                if (pressed)
                {
                    RunCarLogic.self.UseKlaxon();

                    // Score - Klaxon Count
                    RunMainLogic.self.klaxonCount++;

                    GetComponent<UIButton>().isEnabled = false;
                    progressBar.value = 0f;
                    StartCoroutine("TaskProgressBar");

                    SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.KLAXON);
                }
            }
        }
    }

    void OnEnable()
    {
        if (AppGlobal.self && AppGlobal.self.MissionNumber < 6)
        {
            transform.parent.gameObject.SetActive(false);
            return;
        }

        // Each enable resets the button to ready: full bar, button enabled, alert and alarm
        // hidden.
        progressBar.value = 1f;
        GetComponent<UIButton>().isEnabled = true;

        objectAlert.SetActive(false);
        spriteAlarm.gameObject.SetActive(false);
    }

    System.Collections.IEnumerator TaskProgressBar()
    {
        yield return null;
        
        // A higher grade gives a shorter cooldown: grade 3 gives 7 seconds. At grade 10 or more
        // the cooldown is zero or negative, so the loop never runs and the button is ready at
        // once.
        float cooldown = 10.0f - AppGlobal.self.KlaxonGrade;

        float fStart = Time.time;
        while (Time.time - fStart < cooldown)
        {
            // The fill is elapsed time over the cooldown: 3.5 seconds into a 7-second cooldown
            // gives 0.5.
            progressBar.value = (Time.time - fStart) / cooldown;
            if (progressBar.value >= 1f)
                break;

            yield return null;
        }

        progressBar.value = 1f;
        GetComponent<UIButton>().isEnabled = true;
        
        spriteAlarm.gameObject.SetActive(true);
        objectAlert.SetActive(true);

        // The alarm sprite flashes for 0.2 seconds, but objectAlert stays active until OnEnable
        // hides it.
        yield return new WaitForSeconds(0.2f);
        spriteAlarm.gameObject.SetActive(false);
    }
}
