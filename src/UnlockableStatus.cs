/*
 * Three lock states: locked, ready to unlock, and unlocked.
 */
using UnityEngine;

public enum UnlockableStatus{
	Locked,
	Unlockable,
	Unlocked
}
