/*
 * Plus button annotation styles: none, bubble or inline, numbered 0 to 2.
 */
using UnityEngine;

public enum AN_PlusBtnAnnotation  {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
