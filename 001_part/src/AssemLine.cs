/*
 * Draws a two-point line between given positions flattened to height 1, and animates its texture
 * each frame with a random speed so the pattern scrolls and stretches unevenly.
 */
using UnityEngine;
using System;

public class AssemLine : MonoBehaviour
{
    public LineRenderer _line;
    Vector3 _start;
    Vector3 _end;

    float _offset = 1;

    void Start()
    {
        _line.SetVertexCount(2);
        UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
    }

    public void setPoints(Vector3 a, Vector3 b)
    {
        _start = new Vector3(a.x, 1, a.z);
        _end = new Vector3(b.x, 1, b.z);
        _line.SetPosition(0, _start);
        _line.SetPosition(1, _end);
    }

    void Update()
    {
        float speed = UnityEngine.Random.Range(0, 2.5f);
        // The offset falls by up to 2.5 per second and wraps back to 1 once it drops below -10.
        _offset -= speed * Time.deltaTime;
        if (_offset < -10)
            _offset = 1;
        GetComponent<Renderer>().material.mainTextureScale = new Vector2(speed, 1);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(_offset, 1));
    }
}
