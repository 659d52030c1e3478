/*
 * Draws a two-point line with a scrolling texture, tiled by the horizontal distance between the
 * endpoints.
 */
using UnityEngine;

public class ArrowAction : MonoBehaviour {

    public LineRenderer _line;
    private Vector3 _start;
    private Vector3 _end;
    private float _offsetX = 1.0f;

    void Start () {
        _line = gameObject.GetComponent<LineRenderer>();
        _line.SetVertexCount(2);       
    }

    public void setPoints(Vector3 a, Vector3 b) {
        _start = new Vector3(a.x, 10.0f, a.z);
        _end = new Vector3(b.x, 10.0f, b.z);

        _line.SetPosition(0, a);
        _line.SetPosition(1, b);
    }
    
    void Update () {
        // Offset falls 5 units per second from 1 to below -10, then wraps, so each cycle lasts
        // about 2.2 seconds.
        _offsetX -= 5f * Time.deltaTime;
        if(_offsetX < -10.0f) {
            _offsetX = 1.0f;
        }

        // Both stored points are flattened to y 10, so a=(0,0,0), b=(3,7,4) gives length 5 and a
        // tiling of 25.
        float length = (_end-_start).magnitude;       
        GetComponent<Renderer>().material.mainTextureScale = new Vector2(length * 5f, 1);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(_offsetX, 1));        
    }

}
