/*
 * Two stages of an incentive ad for analytics: requested, then watched.
 */
namespace Analytics
{
    public enum IncentAdsState
    {
        AD_REQUESTED,
        AD_WATCHED
    }
}
