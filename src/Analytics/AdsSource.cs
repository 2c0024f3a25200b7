/*
 * Names the two ad placements, free gems and free coin, that analytics reports.
 */
namespace Analytics
{
    public enum AdsSource
    {
        ADS_FREEGEMS,
        ADS_FREECOIN
    }
}
