/*
 * Button that spends one stored booster. It shows the count from AppGlobal, refreshes its label
 * whenever that count changes, and hides itself if none are held at start. A click outside PAUSE
 * with stock left decrements the count, charges the booster gauge, attaches the booster to the car
 * and deactivates the parent object.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DalligoSBoosterButtonLogic : MonoBehaviour {
    public GameObject objectLabel;
    int		sbooster;

    // Use this for initialization
    void Start () {
        sbooster    = AppGlobal.self.MySBooster;
        objectLabel.GetComponent<UILabel>().text = sbooster.ToString();
        if(sbooster <= 0)
        {
            gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(sbooster != AppGlobal.self.MySBooster)
        {
            sbooster    = AppGlobal.self.MySBooster;
            objectLabel.GetComponent<UILabel>().text = sbooster.ToString();
        }
    }

    void    OnClick()
    {
        if(AppGlobal.self.MySBooster <= 0 ||
           RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PAUSE)
            return;

        AppGlobal.self.MySBooster--;
        RunCarLogic.self.boosterGuageWindowLogic.ChargeGuage();
        RunCarLogic.self.realCar.GetComponent<CarLogic>().AtachBooster(true);

        transform.parent.gameObject.SetActive(false);
    }
}
