/*
 * Camera capture kinds: Thumbnail is 0 and FullSizePhoto is 1.
 */
using UnityEngine;

public enum AN_CameraCaptureType  {
	Thumbnail,
	FullSizePhoto
}
