/// <summary>
/// Android API Level reference.
/// </summary>
public static class AndroidAPILevel
{
	/// <summary>
	/// API level 23 is Android 6.0, where runtime permission requests begin.
	/// </summary>
	public const int ANDROID_M = 23;
}
