/*
 * Real-time package types with explicit values: reliable is 0 and unreliable is 1.
 */
using UnityEngine;

public enum GP_RTM_PackageType {
  /** A message sent reliably. */
  RELIABLE = 0,
  /** A message sent with best effort. */
  UNRELIABLE = 1,
}
