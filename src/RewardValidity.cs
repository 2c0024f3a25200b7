/*
 * Result of a claim check: invalid, valid, already claimed, or none.
 */
using UnityEngine;

public enum RewardValidity
{
    InvalidToClaim,
    ValidToClaim,
    AlreadyClaim,
    None
}
