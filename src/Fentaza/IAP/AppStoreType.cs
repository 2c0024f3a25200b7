/*
 * Names the stores a receipt is credited to; ChinaIAPService uses Other.
 */
namespace Fentaza.IAP
{
	public enum AppStoreType
	{
		GooglePlay,
		iTunes,
		Other
	}
}
