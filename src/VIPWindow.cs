/// <summary>
/// VIP tiers for the VIP window: bronze, silver, gold, or none.
/// </summary>
public enum VIPWindow{
    bronze,
    silver,
    gold,
    none
}
