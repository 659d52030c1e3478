/*
 * Reads the material's two texture offsets and color every frame, changes them, and writes them
 * back, so each change builds on the previous frame's values.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour {
	
	public float mainAnimationSpeed = 0.1f;
	public float decalAnimationSpeed = 0.1f;
	public float colorSpeed = 0.1f;
	
	private Vector2 mainAnimation;
	private Vector2 decalAnimation;
	private Color color;
	/// <summary>
	/// Kept across frames so alpha keeps moving one way between the thresholds.
	/// </summary>
	private bool decreasing;
		
	void Update () {
	    mainAnimation = gameObject.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		decalAnimation = gameObject.GetComponent<Renderer>().material.GetTextureOffset("_DecalTex");
		color = gameObject.GetComponent<Renderer>().material.GetColor("_Color");

		// Speeds are added once per frame, not scaled by frame time.
		mainAnimation.x += mainAnimationSpeed;
		decalAnimation.y += decalAnimationSpeed;

		// Alpha can overshoot by one step. With the default 0.1, alpha 0.45 rises to 0.55, then
		// falls.
		if (color.a > 0.5f) {
			decreasing = true;
		}else if(color.a < 0.1f) {
			decreasing = false;
		}
		
		if(decreasing == false) {
			color.a += colorSpeed;
		}else {
			color.a -= colorSpeed;
		}

		gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", mainAnimation);
		gameObject.GetComponent<Renderer>().material.SetTextureOffset("_DecalTex", decalAnimation);
		gameObject.GetComponent<Renderer>().material.SetColor("_Color", color);
	}
}
