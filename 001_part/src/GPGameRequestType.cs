/*
 * Game request types start at 1, so a default value of 0 matches no member.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
