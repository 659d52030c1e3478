/*
 * Scrolls the renderer's main and decal texture offsets along a chosen axis and pulses the
 * material color's alpha up and down. Each Update reads the offsets and color back from the
 * material, changes them and writes them back, so the material holds the running state and the
 * private fields only carry values within one frame. Speeds are added per frame, not scaled by
 * time, so the effect runs faster at higher frame rates.
 */
using UnityEngine;

public class UVAnimation2 : MonoBehaviour {

    public float mainAnimationSpeed = 0.1f;
    public Axis mainAnimationAxis;
    public float decalAnimationSpeed = 0.1f;
    public Axis decalAnimationAxis;
    public float colorSpeed = 0.1f;

    private Vector2 mainAnimation;
    private Vector2 decalAnimation;
    private Color color;
    private bool decreasing;

    public enum Axis {
        x,
        y
    }

    // Update is called once per frame
    void Update() {

        mainAnimation = gameObject.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        decalAnimation = gameObject.GetComponent<Renderer>().material.GetTextureOffset("_DecalTex");
        color = gameObject.GetComponent<Renderer>().material.GetColor("_Color");

        switch (mainAnimationAxis) {
            case Axis.x:
                mainAnimation.x += mainAnimationSpeed;
                break;
            case Axis.y:
                mainAnimation.y += mainAnimationSpeed;
                break;
        }

        switch (decalAnimationAxis) {
            case Axis.x:
                decalAnimation.x += decalAnimationSpeed;
                break;
            case Axis.y:
                decalAnimation.y += decalAnimationSpeed;
                break;
        }

        // Alpha bounces between the thresholds and can pass them by one step: with colorSpeed 0.1,
        // alpha 0.45 rises to 0.55 and then starts falling.
        if (color.a > 0.5f) {
            decreasing = true;
        }
        else if (color.a < 0.1f) {
            decreasing = false;
        }

        if (!decreasing) {
            color.a += colorSpeed;
        }
        else {
            color.a -= colorSpeed;
        }

        gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", mainAnimation);
        gameObject.GetComponent<Renderer>().material.SetTextureOffset("_DecalTex", decalAnimation);
        gameObject.GetComponent<Renderer>().material.SetColor("_Color", color);
    }
}
