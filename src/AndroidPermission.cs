/// <summary>
/// Android Permission reference, linked from
/// https://developer.android.com/reference/android/Manifest.permission.html
/// </summary>
public static class AndroidPermission
{
    /// <summary>
    /// From API 23 on, this must be granted at runtime as well as declared.
    /// </summary>
    public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
}
