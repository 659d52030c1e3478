/*
 * Sets the slider each frame from the selected car's grade: with 6 steps, grade 1 gives 2 / 5 =
 * 0.4.
 */
using UnityEngine;

public class ChagoCarGradeLogic : MonoBehaviour {

    public UISlider slider;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        slider.value = (float)(AppGlobal.self.GetCarGrade(AppGlobal.self.myCarTempID) + 1) /
                (slider.numberOfSteps - 1);

    }
}
