// Stand-in for the runtime-permission plug-in: each check and request goes to the stand-in
// device, whose user answers as the host or a test sets.
using UnityEngine;
using UnityEngine.Android;

public static class AndroidRuntimePermissions
{
    public enum Permission
    {
        Denied = 0,
        Granted = 1,
        ShouldAsk = 2
    }

    public static Permission CheckPermission(string permission)
    {
        Permission state;
        return AndroidDevice.permissions.TryGetValue(permission, out state) ? state : Permission.ShouldAsk;
    }

    public static Permission[] CheckPermissions(params string[] permissions)
    {
        return System.Array.ConvertAll(permissions, CheckPermission);
    }

    public static Permission RequestPermission(string permission)
    {
        if (CheckPermission(permission) == Permission.ShouldAsk)
        {
            Debug.Log("AndroidRuntimePermissions: Asking the user for " + permission);
            AndroidDevice.permissions[permission] = AndroidDevice.userAnswer;
        }
        return CheckPermission(permission);
    }

    public static Permission[] RequestPermissions(params string[] permissions)
    {
        return System.Array.ConvertAll(permissions, RequestPermission);
    }

    public static void OpenSettings()
    {
        // Only counts here; the plug-in opens the app's settings screen.
        Debug.Log("AndroidRuntimePermissions: Opening the app's settings");
        AndroidDevice.settingsOpened++;
    }
}
