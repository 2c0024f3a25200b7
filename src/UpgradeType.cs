/// <summary>
/// Upgradable stats: Food, Patience, Tips and OpenTime.
/// </summary>
public enum UpgradeType{
	Food,
	Patience,
	Tips,
	OpenTime
}
