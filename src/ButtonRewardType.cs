/*
 * Which currency a chapter reward button grants: gems or cash.
 */
using UnityEngine;

public enum ButtonRewardType
{
    ChapterGem,
    ChapterCash
}
