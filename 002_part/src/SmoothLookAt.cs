/*
 * Turns this object toward target each frame, either easing in by damping or snapping at once.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour {
    public Transform target;
    public float damping = 6.0f;
    public bool smooth = true;

    public void LateUpdate()
    {
        if (target)
        {
            if (smooth)
            {
                // At 60 fps the default damping gives a Slerp factor of 0.1 per frame.
                var rotation = Quaternion.LookRotation(target.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
                transform.LookAt(target);
        }
    }

    public void Start()
    {
    }
}
