/*
 * Two stages of a forced ad for analytics: requested, then seen.
 */
namespace Analytics
{
    public enum ForcedAdsState
    {
        AD_REQUESTED,
        AD_SEEN
    }
}
