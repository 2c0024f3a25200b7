/*
 * Turns PermissionType enum values into Android permission name strings and passes them to
 * AndroidRuntimePermissions, either to request them or to check them, one at a time or many at
 * once. Single-permission calls wrap the value in a one-element array, reuse the same conversion,
 * and return element 0 of the result. Each conversion also logs every name it builds between two
 * separator lines.
 */
using System;
using UnityEngine;
using UnityEngine.Android;

public static class PermissionController // Cant extend static class
{
    public static AndroidRuntimePermissions.Permission RequestSinglePermission(PermissionType permissionType)
    {
        return AndroidRuntimePermissions.RequestPermission(getPermissionsArray(new PermissionType[] { permissionType })[0]);
    }

    public static AndroidRuntimePermissions.Permission[] RequestMultiPermission(PermissionType[] permissionsTypes)
    {
        return AndroidRuntimePermissions.RequestPermissions(getPermissionsArray(permissionsTypes));
    }

    public static AndroidRuntimePermissions.Permission CheckSinglePermission(PermissionType permissionType)
    {
        Debug.Log("Check Single Permission");
        return AndroidRuntimePermissions.CheckPermission(getPermissionsArray(new PermissionType[] { permissionType })[0]);
    }

    public static AndroidRuntimePermissions.Permission[] CheckMultiPermission(PermissionType[] permissionsTypes)
    {
        Debug.Log("Check Multi Permission");
        return AndroidRuntimePermissions.CheckPermissions(getPermissionsArray(permissionsTypes));
    }

    private static string[] getPermissionsArray(PermissionType[] permissionsTypes)
    {
        // Output keeps input order, and an empty input gives an empty array.
        string[] permissions = new string[permissionsTypes.Length];

        int index = 0;
        foreach (PermissionType type in permissionsTypes)
        {
            // The enum name becomes the suffix, so a value named CAMERA gives
            // "android.permission.CAMERA", and enum names must match Android's constant suffixes
            // exactly.
            permissions[index] = "android.permission."+type.ToString(); // We add android.permission. Because we simplified the enum
            index++;
        }

        Debug.Log("---------------------------------");
        foreach (string permission in permissions)
        {
            Debug.Log("Detect Permission " + permission);
        }
        Debug.Log("---------------------------------");

        return permissions;
    }

    public static void OpenSetting()
    {
        AndroidRuntimePermissions.OpenSettings();
    }
}
