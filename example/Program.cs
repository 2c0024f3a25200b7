// The start: does the engine's part for the game's scripts on the engine stand-in. It makes the
// objects that each scene would hold, plays frames and prints the log.
using Fentaza.Analytics;
using Fentaza.Auth;
using Fentaza.IAP;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Runs three scenes in turn, each made with EngineHost.NewScene before its objects are built;
    /// the first two are played until their scripts make SplashScreen the active scene.
    /// </summary>
    static void Main()
    {
        Debug.Log("Example: Android8Fix scene");
        EngineHost.NewScene("Android8Fix");
        new GameObject("Android8Fix").AddComponent<Android8Fix>();
        PlayUntilSplashScreen();

        Debug.Log("Example: DisclaimerScreen scene");
        EngineHost.NewScene("DisclaimerScreen");
        var disclaimer = new GameObject("Disclaimer");
        var canvasGroup = disclaimer.AddComponent<CanvasGroup>();
        // Alpha starts at zero before DisclaimerScreen is added, so each logged value shows how
        // far the scene's scripts have moved it from there.
        canvasGroup.alpha = 0f;
        disclaimer.AddComponent<DisclaimerScreen>();
        // Plays one second at a time and checks the scene before each step, so the logged counter
        // is the seconds played so far: 1, 2, and on.
        for (int second = 1; SceneManager.GetActiveScene().name != "SplashScreen"; second++)
        {
            EngineHost.Play(1f);
            Debug.Log("Example: " + second + "s, disclaimer alpha " + canvasGroup.alpha.ToString("0.00"));
        }
        Debug.Log("Example: active scene " + SceneManager.GetActiveScene().name);

        Debug.Log("Example: MainMenu scene");
        EngineHost.NewScene("MainMenu");
        var iapPrefab = Prefab("SandboxIAP");
        iapPrefab.AddComponent<SandboxIAP>();
        // Kept inactive until iapPrefab is set, then activated, so the field is in place before
        // the object wakes; TTAnalytics below follows the same order.
        var syvadexObject = Prefab("SYVADEX");
        syvadexObject.AddComponent<SYVADEX>().iapPrefab = iapPrefab;
        syvadexObject.SetActive(true);
        new GameObject("TTAuth").AddComponent<TTAuth>();
        var analyticsPrefab = Prefab("UAnalytics");
        analyticsPrefab.AddComponent<UAnalytics>();
        var analyticsObject = Prefab("TTAnalytics");
        analyticsObject.AddComponent<TTAnalytics>().analyticsPrefabs = new[] { analyticsPrefab };
        analyticsObject.SetActive(true);
        EngineHost.PlayFrame(0.02f);

        Debug.Log("Example: the catalogue holds " + SYVADEX.Instance.Catalog.Length + " items");
        // Index 1 is the catalogue's second item, so the catalogue needs at least two items by
        // this point.
        SYVADEX.Instance.Purchase(SYVADEX.Instance.Catalog[1].ItemId, (result, receipt) =>
            Debug.Log("Example: purchase of " + receipt.ItemId + (result.IsSuccess
                ? " succeeded, transaction " + receipt.TransactionId
                : " failed: " + result.Error.Message)));
        TTAnalytics.Instance.SendCustomEvent("example_menu_opened");
        EngineHost.PlayFrame(0.02f);
        Debug.Log("Example: done");
    }

    /// <summary>
    /// An object that the host keeps inactive, as a scene's prefab or a scene object whose fields
    /// are set before it wakes.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Plays 0.02 s frames, fifty to a played second, with no frame limit: it returns only once the
    /// scene's scripts make SplashScreen active.
    /// </summary>
    static void PlayUntilSplashScreen()
    {
        while (SceneManager.GetActiveScene().name != "SplashScreen")
        {
            EngineHost.PlayFrame(0.02f);
        }
        Debug.Log("Example: active scene " + SceneManager.GetActiveScene().name);
    }
}
