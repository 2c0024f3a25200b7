/*
 * String names for reward sources, such as daily share, friend invites, cross promotion, comeback,
 * chapter and daily rewards.
 */
using System;
using UnityEngine;

public static class RewardConstant
{
    public const string DAILY_SHARE_REWARD = "Daily Share";
    public const string INVITE_FRIEND = "Invite Friend";
    public const string CROSS_PROMO = "Cross Promotion";
    public const string COMEBACK_REWARD = "Come Back Reward";
    public const string CHAPTER_UNLOCK = "Chapter Unlock";
    public const string CHAPTER_RANDOM = "Chapter Random";
    public const string DAILY_REWARD = "Daily Reward";
}
