using UnityEngine;

public class CarFirstSelectCar2Logic : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnSelect(){
		AppGlobal.self.SetSelectedMyCar( 2 );
	}
}
