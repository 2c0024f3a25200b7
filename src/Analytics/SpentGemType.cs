/*
 * What gems were spent on, for analytics: revive, chapter unlock or upgrade.
 */
namespace Analytics
{
    public enum SpentGemType
    {
        GEM_REVIVE,
        GEM_UNLOCK_CHP,
        GEM_UPGRADE
    }
}
