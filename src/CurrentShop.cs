/// <summary>
/// Selects between the cash shop and the gem shop.
/// </summary>
public enum CurrentShop{
    Cash,
    Gem
}
