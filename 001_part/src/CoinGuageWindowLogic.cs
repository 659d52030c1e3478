/*
 * Mirrors AppGlobal.resultCoin on a label by polling it every frame. On each change the label pops
 * to 2.5 times scale and then eases back to its starting scale. A multiplier label appears only
 * when CoinMultifly is not 1.
 */
using UnityEngine;

public class CoinGuageWindowLogic : MonoBehaviour {

	public UILabel labelCoin, labelMultifly;

	Vector3 defaultIconScale;
	
	int coin;
	
	// Use this for initialization
	void Start () 
	{
		defaultIconScale = labelCoin.transform.localScale ;
		coin = 0;
		
		// {0:N0} groups thousands with the current culture's separator.
		labelCoin.text = string.Format("{0:N0}" , coin);
		
		if(AppGlobal.self.CoinMultifly == 1)
		{
			labelMultifly.gameObject.SetActive(false);
		}else{
			labelMultifly.text = string.Format("x{0}" , AppGlobal.self.CoinMultifly);
		}		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(coin != AppGlobal.self.resultCoin)
		{
			coin = AppGlobal.self.resultCoin;
			labelCoin.text = string.Format("{0:N0}" , coin);
			
			labelCoin.transform.localScale = new Vector3(2.5f , 2.5f , 1.0f);
		}
			
		if(labelCoin.transform.localScale.x != defaultIconScale.x)
		{
			labelCoin.transform.localScale = Vector3.Lerp(labelCoin.transform.localScale , defaultIconScale , Time.deltaTime * 10.0f) ;
		}
	}
}
