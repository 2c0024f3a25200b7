/*
 * Kinds of reward an analytics event can name, from friend rewards to comeback rewards.
 */
namespace Analytics
{
    public enum RewardType
    {
        REWARD_FRIEND,
        REWARD_DAILY_SHARE,
        REWARD_CROSS_PROMOTE,
        REWARD_CHAPTER,
        REWARD_COMEBACK
    }
}
