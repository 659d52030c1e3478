/*
 * Facebook profile image sizes, named in lowercase as declared and numbered 0 to 3.
 */
using UnityEngine;

public enum FacebookProfileImageSize  {
	large,
	normal,
	small,
	square
}
