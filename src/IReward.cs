/*
 * A claimable reward with a type and amount, whose Claim takes a doubling flag; events fire when
 * it is earned and when it is claimed.
 */
using System;

public interface IReward
{
    event Action<int> onClaim;
    event Action<IReward> onEarned;

    string Id { get; }
    string Name { get; }
    string Description { get; }
    bool CanDouble { get; }
    RewardValidity Validity { get; }
    RewardProgress Progress { get; }
    TypeReward Type { get; }
    int Amount { get; }

    bool Claim(bool isDouble);
    void SaveClaimedState();
}
