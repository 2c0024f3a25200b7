/*
 * Per-level chain data with experience, rewards, an unlocked chapter and a link to the next
 * level's data.
 */
using Fentaza.ChainEngine.Core;

public interface IPlayerLevelData : IChainData
{
    int Level{ get; }
    int NextExp { get; }
    int CashReward { get; }
    int GemReward { get; }
    IChainChapter UnlockedChapter { get; }
    IPlayerLevelData NextData { get; }
}
