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
                this.CameraStateH();
                break;
        }
    }

    public void CameraStateG()
    {
        var targetRotation = target.rotation;
        var targetHeight = target.position.y + height;
        var currentRotation = this.transform.rotation;
        var currentHeight = this.transform.position.y;

        // The factor is the share of the remaining gap closed per frame: with rotationDamping 3 at
        // 60 fps it is 0.05, so 5% of the gap closes each frame.
        currentRotation = Quaternion.Lerp(currentRotation, targetRotation, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);

        this.transform.rotation = currentRotation;

        this.transform.position = target.position;
        // Places the camera 3.5 units behind target along its own smoothed forward axis; the
        // height is replaced just below.
        this.transform.position = this.transform.position - currentRotation * Vector3.forward * 3.5f;

        var newPosition = this.transform.position;
        newPosition.y = currentHeight;

        this.transform.position = newPosition;
    }

    public void CameraStateA()
    {
        transform.position = cameraPosition.position;
        transform.LookAt(target);
    }

    public void CameraStateH()
    {

        var targetYaw = target.eulerAngles.y;
        var targetRoll = target.eulerAngles.z;
        var targetHeight = target.position.y + height;
        var currentYaw = transform.eulerAngles.y;
        var currentRoll = transform.eulerAngles.z;
        var currentHeight = transform.position.y;

        // LerpAngle takes the short way round, so yaw going from 350 to 10 turns 20 degrees
        // through 0 rather than 340 degrees back.
        currentYaw = Mathf.LerpAngle(currentYaw, targetYaw, rotationDamping * Time.deltaTime);
        currentRoll = Mathf.LerpAngle(currentRoll, targetRoll, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);

        // Pitch is set to zero, so the camera never tilts up or down.
        var newRotation = Quaternion.Euler(0, currentYaw, currentRoll);
        transform.rotation = newRotation;

        transform.position = target.position;
        transform.position -= newRotation * Vector3.forward * distance;

        var newPosition = transform.position;
        newPosition.y = currentHeight;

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
