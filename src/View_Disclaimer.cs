/*
 * Runs a permission disclaimer screen. On Awake it checks the configured permissions, and if all
 * are granted it hides itself and fires OnAskPermissionCompleted at once. Otherwise it stays
 * visible, shows the settings button if any permission is Denied, and offers actions to request
 * permissions, open the privacy policy, or open the app's settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class View_Disclaimer : MonoBehaviour
{
    [SerializeField]
    private PermissionType[] _permissionToAsk;
    [SerializeField]
    private GameObject _button_Settings;

    [SerializeField]
    private UnityEngine.Events.UnityEvent OnAskPermissionCompleted;


    private void Awake()
    {
        // The button starts hidden, so it appears only if the check below finds a Denied
        // permission.
        ToggleSettingButton(false);
        if (isAllPermissionGranted())
        {
            gameObject.SetActive(false);
            OnAskPermissionCompleted.Invoke();
        }
    }
    public void AskPermissions()
    {
        AndroidRuntimePermissions.Permission[] permissions;
        permissions = PermissionController.RequestMultiPermission(this._permissionToAsk);
        for (int i = 0; i < permissions.Length; i++)
        {
            Debug.Log("Permission " + _permissionToAsk[i] + " : " + permissions[i]);
        }
        // This fires whatever the results were, so listeners run even when permissions were
        // refused.
        OnAskPermissionCompleted.Invoke();
    }

    public bool isAllPermissionGranted()
    {
        bool state = true;

        AndroidRuntimePermissions.Permission[] permissions;
        permissions = PermissionController.CheckMultiPermission(this._permissionToAsk);
        foreach (AndroidRuntimePermissions.Permission permission in permissions)
        {
            // Denied fails the check and also shows the settings button, while ShouldAsk only
            // fails the check. The loop never stops early, so any Denied entry shows the button.
            if (permission == AndroidRuntimePermissions.Permission.Denied)
            {
                state = false;
                ToggleSettingButton(true);
            }
            if (permission == AndroidRuntimePermissions.Permission.ShouldAsk)
            {
                state = false;
            }
        }
        return state;
    }

    private void ToggleSettingButton(bool flag)
    {
        _button_Settings.SetActive(flag);
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL("https://studio.example/home/privacypolicy/");
    }

    public void OpenGameSettings()
    {
        PermissionController.OpenSetting();
    }
}
