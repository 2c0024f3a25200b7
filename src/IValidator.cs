/// <summary>
/// Checks reward validity and progress by id, and saves the claimed state.
/// </summary>
public interface IValidator
{
    RewardValidity CheckValidity(string id);
    void SaveClaimedState(string id);
    RewardProgress CheckProgress(string id);
}
