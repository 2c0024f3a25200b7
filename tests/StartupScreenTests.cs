/*
 * Drives the startup scripts through simulated frames and checks what they leave behind: log
 * lines, the active scene, a canvas alpha, and the fake Android device's permission map and
 * settings counter. The crash fix, the disclaimer fade and the scene loader are timed with
 * EngineHost.Play, so each assertion sits at a known point in elapsed time. The permission tests
 * build the disclaimer view inactive, fill its private fields and then activate it, so its startup
 * check sees those fields. Device answers and permissions start from the defaults the base class
 * sets, and each test changes only what it needs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using Permission = AndroidRuntimePermissions.Permission;

public class Android8FixTests : SceneTest
{
    [Fact]
    public void FirstAttemptThenSplashScreenThenRetriesASecondApartFiveAtMost()
    {
        new GameObject("Android8Fix").AddComponent<Android8Fix>();

        EngineHost.PlayFrame(0.02f);
        // After the first 0.02 s frame the fix has tried once and the splash screen is already
        // active. The device needs no fix, so that attempt logs "Do Nothing".
        Assert.Equal(1, Count("FixAndroidOCrash Do Nothing"));
        Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);

        // At 0.92 s there is still one attempt and at 1.12 s there is a second, so retries come
        // about a second apart and continue after the scene switch. Ten more seconds take the
        // total only to five, which is the cap.
        EngineHost.Play(0.9f);
        Assert.Equal(1, Count("FixAndroidOCrash Do Nothing"));
        EngineHost.Play(0.2f);
        Assert.Equal(2, Count("FixAndroidOCrash Do Nothing"));
        EngineHost.Play(10f);
        Assert.Equal(5, Count("FixAndroidOCrash Do Nothing"));
    }

    [Fact]
    public void StopsOnSuccessOrOnException()
    {
        // When the device needs the fix, the first attempt succeeds and no further attempts follow
        // within three seconds.
        AndroidDevice.needsOCrashFix = true;
        new GameObject("Android8Fix").AddComponent<Android8Fix>();
        EngineHost.Play(3f);
        Assert.Equal(1, Count("FixAndroidOCrash Success"));
        Assert.Equal(0, Count("FixAndroidOCrash Do Nothing"));

        var fixClass = AndroidDevice.javaClasses["com.fuckunity.FixAndroidOCrash"];
        // Removing the Java class makes the call fail, and the error is logged once while the
        // splash screen still loads. javaClasses is static and the base constructor does not reset
        // it, so the finally block puts the class back for later tests.
        AndroidDevice.javaClasses.Remove("com.fuckunity.FixAndroidOCrash");
        try
        {
            EngineHost.NewScene("Android8Fix");
            new GameObject("Android8Fix").AddComponent<Android8Fix>();
            EngineHost.Play(3f);
            Assert.Equal(1, Count("FixAndroidOCrash Error"));
            Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);
        }
        finally
        {
            AndroidDevice.javaClasses["com.fuckunity.FixAndroidOCrash"] = fixClass;
        }
    }
}

public class DisclaimerTests : SceneTest
{
    [Fact]
    public void FadesInAndOutThenLoadsSplashScreen()
    {
        var disclaimer = new GameObject("Disclaimer");
        var group = disclaimer.AddComponent<CanvasGroup>();
        group.alpha = 0f;
        disclaimer.AddComponent<DisclaimerScreen>();

        // The timeline is: hidden through 0.9 s, about half faded at 1.5 s and fully shown by 2.1
        // s. At 3.5 s it is about half faded again while the test scene is still active. By 4.2 s
        // it is hidden and SplashScreen is loaded.
        EngineHost.Play(0.9f);
        Assert.Equal(0f, group.alpha);
        EngineHost.Play(0.6f);
        Assert.InRange(group.alpha, 0.3f, 0.7f);
        EngineHost.Play(0.6f);
        Assert.Equal(1f, group.alpha);
        EngineHost.Play(1.4f);
        Assert.InRange(group.alpha, 0.3f, 0.7f);
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        EngineHost.Play(0.7f);
        Assert.Equal(0f, group.alpha);
        Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DisclaimerUISetsAlphaAndSceneLoaderLoadsTheScene()
    {
        var ui = new GameObject("DisclaimerUI").AddComponent<DisclaimerUI>();
        ui.DisclaimerCanvas = new GameObject("Canvas").AddComponent<CanvasGroup>();
        ui.ToggleCanvasAlpha(0.25f);
        Assert.Equal(0.25f, ui.DisclaimerCanvas.alpha);

        var loader = new GameObject("Loader").AddComponent<SceneLoader>();
        // Loading waits for the next frame. Assert.False on the loader relies on Unity's bool
        // conversion reporting a destroyed component as false, so the loader removes itself once
        // the scene has loaded.
        loader.LoadScene("Menu");
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        EngineHost.PlayFrame(0.02f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(loader);
    }
}

public class PermissionTests : SceneTest
{
    View_Disclaimer view;
    GameObject settingsButton;
    int completed;

    void MakeView()
    {
        // The object starts inactive so that the fields set by reflection are in place before the
        // view runs its startup check on SetActive(true).
        var viewObject = Inactive("View_Disclaimer");
        view = viewObject.AddComponent<View_Disclaimer>();
        settingsButton = new GameObject("Settings");
        SetSerialized(view, "_permissionToAsk", new[] { PermissionType.CAMERA, PermissionType.RECORD_AUDIO });
        SetSerialized(view, "_button_Settings", settingsButton);
        var onCompleted = (UnityEvent)typeof(View_Disclaimer)
            .GetField("OnAskPermissionCompleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(view);
        // completed counts how many times the view's completion event is invoked.
        onCompleted.AddListener(() => completed++);
        viewObject.SetActive(true);
    }

    /// <summary>
    /// Camera is always granted here, so the audio state decides the outcome. All granted hides the
    /// view and completes at once. Denied shows the view and its settings button. ShouldAsk shows
    /// the view but not the button. Neither of the last two completes.
    /// </summary>
    [Theory]
    [InlineData(Permission.Granted, false, false, 1)]
    [InlineData(Permission.Denied, true, true, 0)]
    [InlineData(Permission.ShouldAsk, true, false, 0)]
    public void ViewSkipsWhenAllGrantedAndShowsSettingsOnDenied(Permission audio, bool viewShown, bool settingsShown, int completions)
    {
        AndroidDevice.permissions["android.permission.CAMERA"] = Permission.Granted;
        AndroidDevice.permissions["android.permission.RECORD_AUDIO"] = audio;

        MakeView();

        Assert.Equal(viewShown, view.gameObject.activeSelf);
        Assert.Equal(settingsShown, settingsButton.activeSelf);
        Assert.Equal(completions, completed);
    }

    [Fact]
    public void ViewAsksPermissionsAndOpensPolicyAndSettings()
    {
        AndroidDevice.permissions["android.permission.RECORD_AUDIO"] = Permission.Denied;
        MakeView();

        // The default device answer is Granted, so camera becomes granted while the already denied
        // audio permission stays Denied. Completion still fires once.
        view.AskPermissions();

        Assert.Equal(1, completed);
        Assert.Contains("Permission CAMERA : Granted", Log);
        Assert.Contains("Permission RECORD_AUDIO : Denied", Log);
        view.OpenPrivacyPolicy();
        Assert.Equal("https://studio.example/home/privacypolicy/", Application.lastOpenedURL);
        view.OpenGameSettings();
        Assert.Equal(1, AndroidDevice.settingsOpened);
    }

    [Fact]
    public void ControllerPairsEachResultWithItsType()
    {
        AndroidDevice.userAnswer = Permission.Denied;
        // A request stores the device's answer in the permission map. A check returns one result
        // per type in input order, and an unset permission reads as ShouldAsk without being
        // changed.
        Assert.Equal(Permission.Denied, PermissionController.RequestSinglePermission(PermissionType.CAMERA));
        Assert.Equal(Permission.Denied, AndroidDevice.permissions["android.permission.CAMERA"]);
        Assert.Equal(
            new[] { Permission.ShouldAsk, Permission.Denied },
            PermissionController.CheckMultiPermission(new[] { PermissionType.VIBRATE, PermissionType.CAMERA }));
        Assert.Equal(Permission.ShouldAsk, PermissionController.CheckSinglePermission(PermissionType.VIBRATE));

        AndroidDevice.userAnswer = Permission.Granted;
        var example = new GameObject("ExamplePermission").AddComponent<ExamplePermission>();
        example.singlePermission = PermissionType.READ_PHONE_STATE;
        example.multiPermission = new[] { PermissionType.VIBRATE, PermissionType.CAMERA };
        // With the answer now Granted, unset permissions become granted, but CAMERA, which was
        // denied earlier, stays Denied.
        example.AskPermission();
        example.AskPermissions();
        Assert.Contains("Permission READ_PHONE_STATE : Granted", Log);
        Assert.Contains("Permission VIBRATE : Granted", Log);
        Assert.Contains("Permission CAMERA : Denied", Log);
        example.OpenSettings();
        Assert.Equal(1, AndroidDevice.settingsOpened);
    }
}
