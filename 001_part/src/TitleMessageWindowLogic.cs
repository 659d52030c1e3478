/*
 * Shows a modal message with one or two buttons, as a coroutine. The caller yields on
 * OpenMessageWindow, which polls every frame until a button handler moves the window out of WAIT.
 * It then hides the window, and the caller reads CurMsgState to get OK or CANCEL.
 */
using System.Collections;
using UnityEngine;

public enum MESSAGE_STATE {
    NONE = 0,
    OK,
    CANCEL
}

public class TitleMessageWindowLogic : MonoBehaviour {
	enum WINDOW_STATE {
		NONE = 0,
		WAIT,
		PUSH,
    }

    // WINDOW_STATE
    WINDOW_STATE	curWindowState;
    // MESSAGE_STATE
    MESSAGE_STATE	curMsgState;
    public MESSAGE_STATE CurMsgState { get { return curMsgState; } }

	// WindowObject
	public GameObject	windowGo;
	// Label
	public UILabel		labelMsg;
	// UIButton
	public UILabel		labelOKBtn;
	public UILabel		labelCancelBtn;
    public GameObject goCancelBtn;
    public Transform trOkBtn;
    private readonly Vector3 okBtnPosForOne = new Vector3(0, -80, 0);
    private readonly Vector3 okBtnPosForTwo = new Vector3(-110, -80, 0);

   
    public IEnumerator OpenMessageWindow(string messageKey, string messageOK, string messageCancel, int btnNum) {
        // Reset first so a caller never reads the result of an earlier window.
        curMsgState = MESSAGE_STATE.NONE;
        curWindowState = WINDOW_STATE.NONE;

		labelMsg.text = AppGlobal.GetLocalizeStringByKey(messageKey);
		labelOKBtn.text = AppGlobal.GetLocalizeStringByKey(messageOK);
        labelCancelBtn.text = AppGlobal.GetLocalizeStringByKey(messageCancel);

        // Only a count of exactly 2 shows Cancel and moves OK left to x = -110. Any other count,
        // including 0, centers OK alone.
        if (btnNum == 2) {
            trOkBtn.localPosition = okBtnPosForTwo;
            goCancelBtn.SetActive(true);
        } else {
            trOkBtn.localPosition = okBtnPosForOne;
            goCancelBtn.SetActive(false);
        }

        windowGo.SetActive(true);

        curWindowState = WINDOW_STATE.WAIT;

        while (curWindowState == WINDOW_STATE.WAIT) {
            yield return 0;
        }

        curWindowState = WINDOW_STATE.NONE;

        windowGo.SetActive(false);
        yield break;
	}

	// Button Click!
    public void ClickOKButton() {
        // Clicks outside WAIT are ignored, so a double click records only the first press.
        if(curWindowState != WINDOW_STATE.WAIT) {
            return;
        }

        curMsgState = MESSAGE_STATE.OK;
        curWindowState = WINDOW_STATE.PUSH;
    }

    public void ClickCancelButton() {
        if (curWindowState != WINDOW_STATE.WAIT) {
            return;
        }

        curMsgState = MESSAGE_STATE.CANCEL;
        curWindowState = WINDOW_STATE.PUSH;
    }
}
