using UnityEngine;

public class StartBoosterButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    void OnClick()
    {
        RunCarLogic.self.boosterGuageWindowLogic.ChargeGuage();
        // Charges the gauge and attaches the start boost, then hides the whole booster window so
        // it fires only once.
        RunCarLogic.self.realCar.GetComponent<CarLogic>().AtachBooster(true); // 시작 부스트 적용;

        transform.parent.gameObject.SetActive(false);
    }
}
