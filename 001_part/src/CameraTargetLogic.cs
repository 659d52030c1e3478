/*
 * The point the run camera aims at, set on RunCarLogic.cameraTargetLogic in the scene; the game reads
 * nothing from it.
 */
using UnityEngine;

public class CameraTargetLogic : MonoBehaviour
{
}
