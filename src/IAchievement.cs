/*
 * A runtime achievement, set up by Init from its data, tracks a current value against a target,
 * pays cash, gem and experience rewards, and raises events when earned and when claimed.
 */
using System;

public interface IAchievement
{
    event System.Action<IAchievement> onEarned;
    event System.Action<IAchievement> onClaimed;
    string Id { get; }
    string Name { get; }
    string Description { get; }
    float CurrentValue { get; }
    float Target { get; }
    float Progress { get; }
    string ProgressLabel { get; }
    int CashReward { get; }
    int GemReward { get; }
    int ExpReward { get; }
    string GPGSAchievementId { get; }
    bool IsEarned { get; }
    bool IsClaimed { get; }

    void Init(IAchievementData data);
    float UpdateProgress();
    bool Claim();
}
