/*
 * Two-step auto-assemble button. The first press ever only shows a notice and records it in
 * PlayerPrefs. Later presses assemble automatically and flag the result as auto, which lowers the
 * coin reward.
 */
using UnityEngine;

public class MandlgoAutoButtonLogic : MonoBehaviour
{
    public Workbench workbench;
    public GameObject objectFirstAutoAlert;
    public GameObject objectAutoBtn;

    bool bFirst;

	// Use this for initialization
	void Start () {
        bFirst = PlayerPrefs.GetInt ("mandlgo firstauto", 0) == 0 ? true : false;
	}
	
	// Update is called once per frame
	void Update () {
        // Hides the button once assembly is complete, whether by hand or automatically.
        if ((workbench.model != null) && workbench.model.completedAssemble)
            objectAutoBtn.SetActive (false);
	}

    void OnClick()
    {
        if (bFirst)
        {
            if (objectFirstAutoAlert)
                objectFirstAutoAlert.SetActive(true);
            PlayerPrefs.SetInt("mandlgo firstauto", 1);
            bFirst = false;
        }
        else
        {
            if (objectFirstAutoAlert)
                objectFirstAutoAlert.SetActive(false);

            workbench.model.AssembleAT();
            MandlgoResultPanelLogic.self.useAuto = true;
            objectAutoBtn.SetActive (false);
        }
    }
}
