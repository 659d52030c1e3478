/*
 * Facebook app request action types, with fixed values 0 to 3 and Undefined last.
 */
using UnityEngine;

public enum FBAppRequestActionType  {
	Send = 0,
	AskFor = 1,
	Turn = 2,
	Undefined = 3
}
