/// <summary>
/// Steps of the result screen, from stage finish through the experience bar to rewards.
/// </summary>
public enum ResultState {
	FinishedStage,
	ResultExpBarEnter,
	ResultExpBarExit,
	ResultExpBarLevelUp,
	ResultEnter,
	ResultRewardEnter,
	ResultRewardExit
}
