/*
 * In-app purchase resolution results, from success at 0 to cancelled at 3.
 */
using UnityEngine;


public enum GADInAppResolution {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3    
}
