/*
 * Three item kinds: consumable, non-consumable and subscription, for IAP items.
 */
namespace Fentaza.IAP
{
	public enum ItemType
	{
		Consumable,
		NonConsumable,
		Subscription
	}
}
