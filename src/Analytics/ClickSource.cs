/*
 * Lists the buttons, plus one banner, whose clicks are tagged for analytics reporting.
 */
namespace Analytics
{
    public enum ClickSource
    {
        BTTN_PLAY,
        BTTN_DAILY_REWARD,
        BTTN_ACHIEVEMENT,
        BTTN_KS_REWARD,
        BTTN_RECIPE,
        BTTN_STORE,
        BTTN_CUSTOMER,
        BTTN_VIP,
        BTTN_KS_LOGIN,
        BNNR_HWN_2017
    }
}
