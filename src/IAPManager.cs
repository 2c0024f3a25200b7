public static class IAPManager
{
    /// <summary>
    /// False once an IAP module that is not the normal one has been initialized.
    /// </summary>
    public static bool isNormalCall;
}
