/*
 * Read-only achievement definition stored as chain data, holding texts, target and rewards;
 * BuildAchievement makes the matching runtime IAchievement.
 */
using Fentaza.ChainEngine.Core;

public interface IAchievementData : IChainData
{
    string Name { get; }
    string Description { get; }
    float Target { get; }
    string TargetString { get; }
    int CashReward { get; }
    int GemReward { get; }
    int ExpReward { get; }
    string ClassName { get; }
    string GPGSAchievementId { get; }
    bool IsClaimed { get; }

    IAchievement BuildAchievement();
}
