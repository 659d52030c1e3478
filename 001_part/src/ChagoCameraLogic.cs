/*
 * Points this camera at a new 270-pixel-wide RenderTexture with a 24-bit depth buffer and shows
 * that texture on the UITexture.
 */
using UnityEngine;

public class ChagoCameraLogic : MonoBehaviour {

    public UITexture targetTexture;

    private RenderTexture rt;

    void Start() {
        // give the RenderTexture the screen's aspect ratio
        rt = new RenderTexture(270, (int)(270 * ((float)Screen.height / (float)Screen.width)), 24);
        GetComponent<Camera>().targetTexture = rt;
        targetTexture.mainTexture = rt;
    }

    void Update() {
    }

    void OnDestroy() {
        Destroy(rt);
    }
}
