/*
 * Sends the typed message with the screenshot, grants a one-time reward, and closes the share
 * panel after a short notice.
 */
using UnityEngine;
using System.Collections;

public class MandlgoFacebookShareButtonLogic : MonoBehaviour {

    public GameObject objectShareMessage;
    public GameObject objectNotifyPosted;
    public GameObject objectManualBtn;
    public GameObject objectHomeBtn;
    public GameObject objectShareBtn;

    public GameObject objectRewardFacebookPost;

    void OnEnable()
    {
        GetComponent<UIButton>().isEnabled = true;
    }

    void OnDisable()
    {
        // Runs when the parent panel is deactivated, re-enabling the buttons that the result
        // screen's share button disabled before the capture.
        objectManualBtn.GetComponent<UIButton>().isEnabled = true;
        objectHomeBtn.GetComponent<UIButton>().isEnabled = true;
        objectShareBtn.GetComponent<UIButton>().isEnabled = true;
    }

	void OnClick () {
        // Disabled at once so repeated taps cannot post twice; OnEnable re-enables it the next
        // time the panel opens.
        gameObject.GetComponent<UIButton>().isEnabled = false;
        string msg = objectShareMessage.GetComponent<UILabel>().text;
        // Untouched placeholder text, as set when the message label is enabled, is sent as an
        // empty message.
        if (msg.Equals("Type your message here..."))
        {
            msg = string.Empty;
        }

        // Only the first post pays 20 gems; setting the flag to 1 also keeps the reward badge
        // hidden afterwards.
        if (AppGlobal.self.FacebookPost == 0)
        {
            AppGlobal.self.FacebookPost = 1;
            AppGlobal.self.MyGem += 20;
            objectRewardFacebookPost.SetActive(false);
        }

        msg = msg + "\nhttp://game.example/share?\uFEFF";
        FacebookManager.self.ShareScreenShot(msg);
        StartCoroutine(TaskPostedMessage());
    }

    IEnumerator TaskPostedMessage()
    {
        objectNotifyPosted.SetActive(true);
        yield return new WaitForSeconds(1f);
        objectNotifyPosted.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
