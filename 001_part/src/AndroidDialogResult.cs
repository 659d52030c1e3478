/*
 * Dialog outcomes from yes and no through rated, remind, declined and closed, numbered 0 to 5.
 */
using UnityEngine;

public enum AndroidDialogResult  {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
