/*
 * Requests one or several Android permissions picked in the Inspector through
 * PermissionController, logs each result, and can open the app's settings page.
 */
using UnityEngine;

public class ExamplePermission : MonoBehaviour
{
    public PermissionType singlePermission;
    public PermissionType[] multiPermission;

    public void AskPermission()
    {
        AndroidRuntimePermissions.Permission permission = PermissionController.RequestSinglePermission(singlePermission);
        Debug.Log("Permission " + singlePermission + " : " + permission);
    }

    public void AskPermissions()
    {
        AndroidRuntimePermissions.Permission[] permissions;
        permissions = PermissionController.RequestMultiPermission(multiPermission);
        // The log pairs results with multiPermission by index, so it relies on results coming back
        // in request order.
        for (int i = 0; i < permissions.Length; i++)
        {
            Debug.Log("Permission " + multiPermission[i] + " : " + permissions[i]);
        }
    }

    public void OpenSettings()
    {
        PermissionController.OpenSetting();
    }
}
