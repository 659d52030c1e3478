/*
 * Shrinks a carousel item and fades its glow with its distance from x = 0, and selects its car
 * once the item is within 3 units of the center.
 */
using UnityEngine;

public class CarScrollItemLogic : MonoBehaviour {

    public UISprite spriteGlow;
    public int index = -1;

    private AudioSource audioSource;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
        float diff = Mathf.Abs(this.transform.position.x) / 0.0015625f;
        if(diff <= 3f) {
            this.transform.localScale = Vector3.one;
            Color color = spriteGlow.GetComponent<UIWidget>().color;
            color.a = 1f;
            spriteGlow.GetComponent<UIWidget>().color = color;
            // Comparing with myCarTempID makes the selection and its sound happen once per
            // arrival, not on every physics step.
            if (index != AppGlobal.self.myCarTempID) {
                AppGlobal.self.SetSelectedMyCar(index);
                SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.CARSELECT);
            }
        } else {
            // Example: diff 96 gives scale 0.15, so the item is drawn at 0.85 size with glow alpha
            // 0.5.
            float scale = 0.3f * diff / 192f;
            this.transform.localScale = new Vector3(1f - scale, 1f - scale, 1f);
            Color color = spriteGlow.GetComponent<UIWidget>().color;
            color.a = 1f - diff / 192f;
            spriteGlow.GetComponent<UIWidget>().color = color;
        }
    }
}
