/*
 * Plus button sizes, numbered 0 to 3 in the order declared.
 */
using UnityEngine;

public enum AN_PlusBtnSize  {
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
