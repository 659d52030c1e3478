/*
 * Names the modes SmoothFollow.LateUpdate switches on each frame.
 */
using System;

[Serializable]
public enum CAMERA_STATUS {
    STATE_A,
    STATE_B,
    STATE_C,
    STATE_D,
    STATE_E,
    STATE_F,
    STATE_G,
    STATE_H,
    STATE_I,
}
