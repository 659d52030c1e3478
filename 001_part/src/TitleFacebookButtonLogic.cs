/*
 * Runs the title screen's Facebook login button. It is disabled at Start; SetActive hides the
 * waiting object and, after one second, if Facebook is not yet authorized, enables this button and
 * the guest button and fades the panel in. A click stops that fade, hides the panel, shows the
 * waiting object and calls FacebookManager.self.LogIn one frame later.
 */
using UnityEngine;
using System.Collections;

public class TitleFacebookButtonLogic : MonoBehaviour {

	public UIPanel pannel;
	public GameObject objectGuestButton;
	public GameObject objectWaiting;
	
    // Use this for initialization
    void Start() {
        GetComponent<UIButton>().isEnabled = false;
    }
    public void SetActive()
    {
        objectWaiting.SetActive(false);
        StartCoroutine("TaskPannelAlphaInc");
	}

	IEnumerator TaskPannelAlphaInc()
	{
        yield return new WaitForSeconds(1.0f);
        if (!FacebookManager.self.IsAuthorized)
        {
            GetComponent<UIButton>().isEnabled = true;
            objectGuestButton.GetComponent<UIButton>().isEnabled = true;

            // Each frame lerps by 2*deltaTime, so alpha approaches 1 gradually and is snapped to
            // exactly 1 once it passes 0.99.
            while (pannel.alpha < 0.99f)
            {
                pannel.alpha = Mathf.Lerp(pannel.alpha, 1.0f, Time.deltaTime * 2.0f);
                yield return 0;
            }
            pannel.alpha = 1.0f;
        }
    }

	void OnClick()
	{
        StartCoroutine("TaskOnClick");
	}

    IEnumerator TaskOnClick()
	{
        StopCoroutine("TaskPannelAlphaInc");
        objectWaiting.SetActive(true);
        GetComponent<UIButton>().isEnabled = false;
        objectGuestButton.GetComponent<UIButton>().isEnabled = false;
        pannel.alpha = 0.0f;

        yield return 0;

        FacebookManager.self.LogIn();
    }

    IEnumerator TaskPannelAlphaDec()
    {
        while (pannel.alpha > 0.01f)
        {
            pannel.alpha = Mathf.Lerp(pannel.alpha, 0.0f, Time.deltaTime * 2.0f);
            yield return 0;
        }
    }
}
