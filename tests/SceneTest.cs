using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Fentaza.MideNo;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene, a fresh data folder and a device and stores at their
/// defaults, and reads the log that the scripts write.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;
    readonly TextWriter stderr = Console.Error;

    protected SceneTest()
    {
        Console.SetOut(log);
        Console.SetError(log);
        EngineHost.NewScene("Test");
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        AndroidDevice.needsOCrashFix = false;
        AndroidDevice.userAnswer = AndroidRuntimePermissions.Permission.Granted;
        AndroidDevice.permissions.Clear();
        AndroidDevice.settingsOpened = 0;
        Input.mouseButtonsDown[0] = false;
        FakeStore.approvesPurchases = false;
        JKSDK.Instance.approvesPayments = false;
        Social.localUser.refusal = null;
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    protected int Count(string text)
    {
        return Regex.Matches(Log, Regex.Escape(text)).Count;
    }

    /// <summary>
    /// An inactive object: a prefab, or a scene object whose fields are set before it wakes.
    /// </summary>
    protected static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static void SetSerialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
