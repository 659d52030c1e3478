using UnityEngine;

public class CarFirstSelectCar0Logic : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Chooses car 0 as the first car.
	/// </summary>
	public void OnSelect(){
		AppGlobal.self.SetSelectedMyCar( 0 );
	}
}
