/*
 * Positions and aims the camera each frame according to cameraState, and LateUpdate dispatches to
 * one handler per state. Several handlers chain by changing cameraState themselves: B grows
 * distance to maxDistance and passes to C, which glides to cameraPivot and then holds in D; E
 * glides back to cameraPivot, then F shrinks distance to minDistance and returns to A. A copies
 * the cameraPosition mount and looks at target, while G and H trail behind target with smoothed
 * rotation and height.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
    public Transform target;
    public Transform cameraPosition;
    public float minDistance = 5f;
    public float maxDistance = 10f;
    public float distance;
    public float height = 2.5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;
    public Vector3 cameraPivot;
    public CAMERA_STATUS cameraState = CAMERA_STATUS.STATE_A;

    // The booster pull-back belongs to the cameraPosition mount that state A follows (its
    // CameraPositionLogic).
    public bool UseBooster
    {
        set { cameraPosition.GetComponent<CameraPositionLogic>().UseBooster = value; }
    }

    public SmoothFollow()
    {
        // Runs after the field initializers, so distance starts equal to the default minDistance
        // of 5.
        distance = minDistance;
    }

    public void Start()
    {
        // The position at startup becomes the point that states C and E glide back to.
        cameraPivot = this.transform.position;
    }

    public void LateUpdate()
    {
        // LateUpdate runs after every Update, so target has already moved this frame when the
        // camera follows it.
        switch (cameraState)
        {
            case CAMERA_STATUS.STATE_A:
                this.CameraStateA();
                break;
            case CAMERA_STATUS.STATE_B:
                this.CameraStateB();
                break;
            case CAMERA_STATUS.STATE_C:
                this.CameraStateC();
                break;
            case CAMERA_STATUS.STATE_D:
                this.CameraStateD();
                break;
            case CAMERA_STATUS.STATE_E:
                this.CameraStateE();
                break;
            case CAMERA_STATUS.STATE_F:
                this.CameraStateF();
                break;
            case CAMERA_STATUS.STATE_G:
                this.CameraStateG();
                break;
            case CAMERA_STATUS.STATE_H:
                this.CameraStateA1();
                break;
        }
    }

    public void CameraStateG()
    {
        var tHRotation = target.rotation;
        var tHHeight = target.position.y + height;
        var thisRotation = this.transform.rotation;
        var thisHeight = this.transform.position.y;

        // The factor is the share of the remaining gap closed per frame: with rotationDamping 3 at
        // 60 fps it is 0.05, so 5% of the gap closes each frame.
        thisRotation = Quaternion.Lerp(thisRotation, tHRotation, rotationDamping * Time.deltaTime);
        thisHeight = Mathf.Lerp(thisHeight, tHHeight, heightDamping * Time.deltaTime);

        this.transform.rotation = thisRotation;

        this.transform.position = target.position;
        // Places the camera 3.5 units behind target along its own smoothed forward axis; the
        // height is replaced just below.
        this.transform.position = this.transform.position - thisRotation * Vector3.forward * 3.5f;

        var newY = thisHeight;
        var newPosition = this.transform.position;
        newPosition.y = newY;

        this.transform.position = newPosition;
    }

    public void CameraStateA()
    {
        transform.position = cameraPosition.position;
        transform.LookAt(target);
    }

    public void CameraStateA1()
    {

        var tHW = target.eulerAngles.y;
        var tHZ = target.eulerAngles.z;
        var tHRotation = target.rotation;
        var tHHeight = target.position.y + height;
        var thisW = transform.eulerAngles.y;
        var thisZ = transform.eulerAngles.z;
        var thisRotation = transform.rotation;
        var thisHeight = transform.position.y;

        // LerpAngle takes the short way round, so yaw going from 350 to 10 turns 20 degrees
        // through 0 rather than 340 degrees back.
        thisW = Mathf.LerpAngle(thisW, tHW, rotationDamping * Time.deltaTime);
        thisZ = Mathf.LerpAngle(thisZ, tHZ, rotationDamping * Time.deltaTime);
        thisRotation = Quaternion.Lerp(thisRotation, tHRotation, rotationDamping * Time.deltaTime);
        thisHeight = Mathf.Lerp(thisHeight, tHHeight, heightDamping * Time.deltaTime);

        // Pitch is set to zero, so the camera never tilts up or down.
        var newRotation = Quaternion.Euler(0, thisW, thisZ);
        transform.rotation = newRotation;

        transform.position = target.position;
        transform.position -= newRotation * Vector3.forward * distance;

        var newY = thisHeight;
        var newPosition = transform.position;
        newPosition.y = newY;

        transform.position = newPosition;
    }

    public void CameraStateB()
    {
        // With a factor of 10 × deltaTime at 60 fps, each frame closes a sixth of the gap, so 5
        // toward 10 gives about 5.83 on the first frame; the 0.1 check below then snaps it to the
        // exact end.
        distance = Mathf.Lerp(distance, maxDistance, Time.deltaTime * 10);
        if (Mathf.Abs(distance - maxDistance) < 0.1f)
        {
            this.cameraState = CAMERA_STATUS.STATE_C;
            distance = maxDistance;
        }
        CameraStateA();
    }

    public void CameraStateC()
    {
        transform.position = Vector3.Lerp(transform.position, this.cameraPivot, Time.deltaTime * 10);
        if (Vector3.Distance(transform.position, this.cameraPivot) < 0.1f)
        {
            transform.position = this.cameraPivot;
            this.cameraState = CAMERA_STATUS.STATE_D;
            this.distance = maxDistance;
        }
        transform.LookAt(target);
    }

    public void CameraStateD()
    {
        transform.LookAt(target);
    }

    public void CameraStateE()
    {
        transform.position = Vector3.Lerp(transform.position, this.cameraPivot, Time.deltaTime * 10);
        // The 1-unit threshold ends this glide sooner than state C's 0.1.
        if (Vector3.Distance(transform.position, this.cameraPivot) < 1)
        {
            transform.position = this.cameraPivot;
            // Starting F from the real distance to target lets its shrink toward minDistance begin
            // where the camera actually is.
            distance = Vector3.Distance(transform.position, target.position);
            this.cameraState = CAMERA_STATUS.STATE_F;
        }
        transform.LookAt(target);
    }

    public void CameraStateF()
    {
        distance = Mathf.Lerp(distance, minDistance, Time.deltaTime * 10);
        if (Mathf.Abs(distance - minDistance) < 0.1f)
        {
            this.cameraState = CAMERA_STATUS.STATE_A;
            distance = minDistance;
        }
        CameraStateA();
    }

    // Leaving the pit: glide back to cameraPivot, then E and F return to A.
    public void StartPitout()
    {
        this.cameraState = CAMERA_STATUS.STATE_E;
    }

    // Out of the tunnel: back on the cameraPosition mount.
    public void StartPitoutEnd()
    {
        this.cameraState = CAMERA_STATUS.STATE_A;
    }
}
