/*
 * Button that spends one stored shield, showing the count from AppGlobal and refreshing its label
 * whenever it changes. With none held at start it hides itself; otherwise, for controllerType 0,
 * it moves the object named ShieldWindow to y 260. A click outside PAUSE with stock left
 * decrements the count and sets ActiveShield, and the button stays active.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DalligoShieldButtonLogic : MonoBehaviour {
    public GameObject objectLabel;
    int		shield;

    // Use this for initialization
    void Start () {
        shield    = AppGlobal.self.MyShield;
        objectLabel.GetComponent<UILabel>().text = shield.ToString();
        if(shield <= 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GameObject  shieldWindow    = GameObject.Find("ShieldWindow");
            if(shieldWindow && AppGlobal.self.controllerType == 0)
            {
                shieldWindow.transform.localPosition    = new Vector3(shieldWindow.transform.localPosition.x, 260.0f, shieldWindow.transform.localPosition.z);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(shield != AppGlobal.self.MyShield)
        {
            shield    = AppGlobal.self.MyShield;
            objectLabel.GetComponent<UILabel>().text = shield.ToString();
        }
    }

    void    OnClick()
    {
        if(AppGlobal.self.MyShield <= 0 ||
           RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PAUSE)
            return;

        AppGlobal.self.MyShield--;
        RunCarLogic.self.ActiveShield   = true;
    }
}
