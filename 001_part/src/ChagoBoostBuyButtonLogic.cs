/*
 * Clicking this NGUI button activates the enchant window object, and the button itself keeps no
 * state.
 */
using UnityEngine;

public class ChagoBoostBuyButtonLogic : MonoBehaviour {

    public GameObject objectEnchantWindow;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void OnClick() {
        objectEnchantWindow.SetActive(true);
    }

}
