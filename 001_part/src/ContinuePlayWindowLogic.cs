/*
 * Offers a paid continue each time the window is enabled, with a five-second countdown that ends
 * the game when it runs out. Each enable moves one step along contineCostList, so costs run 1, 2,
 * 4 and so on, and stay at 64 from the seventh continue. Continuing spends gems and calls
 * RunMainLogic.ContinueGame; giving up or timing out sets GAMESTATE.OVER and calls GameOver.
 */
using UnityEngine;

public class ContinuePlayWindowLogic : MonoBehaviour {
	
	int[] contineCostList = { 0 , 1 , 2 , 4 , 8 , 16 , 32 , 64};
	
	public GameObject objectMyGem;
	public GameObject objectCostGem;
	public GameObject objectTimer;
	
	int contineCount;
	
	bool activeSlider;
	// Update is called once per frame
	void Update () 
	{
		if(activeSlider)
		{
			// Losing deltaTime/5 per frame empties a full slider in five seconds of scaled time.
			objectTimer.GetComponent<UISlider>().value -= Time.deltaTime / 5.0f;
			if(objectTimer.GetComponent<UISlider>().value <= 0.0f)
			{
				// The slider is refilled before the window hides, so the next enable starts at
				// full.
				objectTimer.GetComponent<UISlider>().value = 1.0f;
				activeSlider = false;
				RunMainLogic.self.GameState = RunMainLogic.GAMESTATE.OVER;
				RunMainLogic.self.GameOver();
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnEnable()
	{
		activeSlider = true;
		contineCount++;
		// Caps the count at the last index, which holds 64.
		if(contineCount >= contineCostList.Length)
			contineCount = contineCostList.Length - 1;
		
		objectMyGem.GetComponent<UILabel>().text = AppGlobal.self.MyGem.ToString();
		objectCostGem.GetComponent<UILabel>().text = contineCostList[contineCount].ToString();
	}
	
	public void  OnClickGiveUpPlay()
	{
		RunMainLogic.self.GameState = RunMainLogic.GAMESTATE.OVER;
		RunMainLogic.self.GameOver();
		activeSlider = false;
		objectTimer.GetComponent<UISlider>().value = 1.0f;
		gameObject.SetActive(false);
	}
	
	public void  OnClickContinuePlay()
	{
		if(AppGlobal.self.MyGem >= contineCostList[contineCount])
		{
			AppGlobal.self.MyGem -= contineCostList[contineCount];
			RunMainLogic.self.ContinueGame();
			
			activeSlider = false;
			objectTimer.GetComponent<UISlider>().value = 1.0f;
			gameObject.SetActive(false);
		}else{
			if(GBilling.self)
			{
				GBilling.self.sku = "gem0";
				ObveniaHash.PayLoad(GBilling.self.sku);
			}
		}
	}
}
