// Stand-in for the Unity engine's services: log, application, input, JSON, scenes and the
// platform's sign-in (the engine and the platform are not rebuilt).
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// True, as in the editor.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string identifier { get; set; } = "com.DefaultCompany.Game";

        /// <summary>
        /// A folder of the user's, which the host or a test can point elsewhere.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "DefaultCompany", "Game");

        /// <summary>
        /// The browser is not rebuilt: the URL is logged and kept in lastOpenedURL.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("Application: Opening URL " + url);
        }

        public static string lastOpenedURL { get; private set; }
    }

    /// <summary>
    /// The mouse, as the host sets it.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static readonly bool[] mouseButtonsDown = new bool[3];

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonsDown[button];
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    }

    public static class Social
    {
        public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The local player: signs in under the machine's user name and answers at once, unless a test
    /// sets a refusal.
    /// </summary>
    public class LocalUser
    {
        public string id { get; private set; }
        public bool authenticated { get; private set; }

        public string refusal;

        public void Authenticate(Action<bool, string> callback)
        {
            authenticated = refusal == null;
            id = authenticated ? Environment.UserName : null;
            callback(authenticated, refusal);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Scenes are not written, so a loaded scene is empty.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeScene };
        }
    }
}
