/*
 * Share button on the result screen: logs in first if needed; otherwise it captures a screenshot
 * with the listed objects hidden and opens the share popup. The manual, home and share buttons
 * disabled here are re-enabled when the share panel's send button is disabled.
 */
using UnityEngine;
using System.Collections;

public class MandlgoFacebookButtonLogic : MonoBehaviour {

    public GameObject[] objectHideList;
    public GameObject objectShare;
    public GameObject objectManualBtn;
    public GameObject objectHomeBtn;
    public GameObject objectRewardPost;

	// Use this for initialization
	void Start () {

    }
	
    void OnEnable()
    {
        // The reward badge appears only while no post has been made.
        if (AppGlobal.self.FacebookPost == 0)
        {
            objectRewardPost.SetActive(true);
        }
    }

    void OnClick()
    {
        // When no manager instance exists, neither branch runs and the click does nothing.
        if (FacebookManager.self != null && FacebookManager.self.IsAuthorized == false)
        {
            
            Workbench.self.fadeoutByfacebookLogin = true;
            FacebookManager.self.Init(false);
        }
        else if (FacebookManager.self != null)
        {
            GetComponent<UIButton>().isEnabled = false;
            objectManualBtn.GetComponent<UIButton>().isEnabled = false;
            objectHomeBtn.GetComponent<UIButton>().isEnabled = false;
            StartCoroutine(TaskScreenShotAfterHide());
        }
    }

    IEnumerator TaskScreenShotAfterHide()
    {
        for (int i = 0; i < objectHideList.Length; i++)
        {
            objectHideList[i].SetActive(false);
        }
        if (objectRewardPost.activeSelf)
            objectRewardPost.SetActive(false);
        // Waits a frame so the hidden objects are gone from the rendered image before capture, and
        // another frame before restoring them.
        yield return null;
        FacebookManager.self.MakeScreenShot();
        yield return null;
        for (int i = 0; i < objectHideList.Length; i++)
        {
            objectHideList[i].SetActive(true);
        }
        if (AppGlobal.self.FacebookPost == 0)
        {
            objectRewardPost.SetActive(true);
        }

        objectShare.SetActive(true);
        Workbench.self.SetPopup(objectShare);        
    }
}
