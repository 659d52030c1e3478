/*
 * Log levels ordered from most to least verbose, VERBOSE 0 to ERROR 3.
 */
using UnityEngine;

public enum GPLogLevel {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
