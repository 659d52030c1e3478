/*
 * Instagram post outcomes: 0 for success and 1 to 4 for failures.
 */
using UnityEngine;

public enum InstagramPostResult {
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED = 1,
	USER_CANCELLED = 2,
	SYSTEM_VERSION_ERROR = 3,
	INTERNAL_EXCEPTION = 4
}
