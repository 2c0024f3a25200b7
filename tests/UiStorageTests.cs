/*
 * Checks a RectTransform position conversion, the mouse-driven VR cursor and its pointer hand-off
 * to VRInputModule, and where the save file is placed. The cursor test sends trigger messages by
 * hand and advances frames to see when a held mouse button submits to the current target. The
 * storage test nests the data path under four extra folders to show which ancestor folder receives
 * the save folder.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

public class UiHelperTests : SceneTest
{
    [Fact]
    public void SwitchToRectTransformGivesThePositionInTheOthersAnchoredTerms()
    {
        var from = new GameObject("From").AddComponent<RectTransform>();
        from.position = new Vector3(100, 50, 0);
        from.rect = new Rect(-50, -25, 100, 50);
        from.pivot = new Vector2(1, 1);
        var to = new GameObject("To").AddComponent<RectTransform>();
        to.position = new Vector3(40, 20, 0);
        to.rect = new Rect(-10, -10, 20, 20);
        to.pivot = new Vector2(0, 0);
        to.anchoredPosition = new Vector2(5, 5);

        // The expected values break down as follows. The from pivot offset (100·1−50, 50·1−25) =
        // (50, 25) is added to from's position to give (150, 75). Taken relative to to's position
        // this is (110, 55). Subtracting to's pivot offset (−10, −10) and adding its anchored
        // position (5, 5) gives (125, 70).
        var result = from.switchToRectTransform(to);

        Assert.Equal(125f, result.x);
        Assert.Equal(70f, result.y);
    }

    [Fact]
    public void VRCursorFollowsTheMouseAndPassesPointerEvents()
    {
        var cursor = new GameObject("Cursor");
        cursor.transform.position = new Vector3(0, 0, 5);
        var vrCursor = cursor.AddComponent<VRCursor>();
        vrCursor.xSens = 0.01f;
        vrCursor.ySens = 0.01f;
        Input.mousePosition = new Vector3(300, 200, 0);
        EngineHost.PlayFrame(0.02f);
        // The cursor keeps its z of 5 and publishes the same position as
        // VRInputModule.cursorPosition.
        Assert.Equal(new Vector3(3, 1, 5), cursor.transform.position);
        Assert.Equal(new Vector3(3, 1, 5), VRInputModule.cursorPosition);

        var button = new GameObject("Button").AddComponent<Collider>();
        cursor.SendMessage("OnTriggerEnter", button);
        Assert.Same(button.gameObject, VRInputModule.targetObject);
        Input.mouseButtonsDown[0] = true;
        // A frame with the left button down while the button is the target submits to it exactly
        // once.
        EngineHost.PlayFrame(0.02f);
        Assert.Equal(1, Count("VRInputModule: PointerSubmit Button"));

        cursor.SendMessage("OnTriggerExit", button);
        Assert.Null(VRInputModule.targetObject);
        // After the exit clears the target, another frame with the button still held submits
        // nothing more.
        EngineHost.PlayFrame(0.02f);
        Assert.Equal(1, Count("VRInputModule: PointerSubmit Button"));

        // Leaving an older, overlapping collider keeps the newer one clickable.
        var panel = new GameObject("Panel").AddComponent<Collider>();
        cursor.SendMessage("OnTriggerEnter", button);
        cursor.SendMessage("OnTriggerEnter", panel);
        cursor.SendMessage("OnTriggerExit", button);
        EngineHost.PlayFrame(0.02f);
        Assert.Equal(1, Count("VRInputModule: PointerSubmit Panel"));
    }
}

public class StorageTests : SceneTest
{
    [Fact]
    public void SaveFileLiesInAGameFolderFourLevelsAboveTheDataPath()
    {
        string root = Application.persistentDataPath;
        Application.persistentDataPath = Path.Combine(root, "a", "b", "c", "d", "files");
        var save = new GameObject("testSave").AddComponent<testSave>();

        save.TestStorage();
        Assert.Contains(Application.persistentDataPath, Log);
        string path = save.GetDirectoryParent();
        // Four levels above "files" is "a", so the game folder is a/GAMENAME. The file part is
        // joined with forward slashes rather than Path.Combine, and after these calls the folder
        // exists on disk.
        Assert.Equal(Path.Combine(root, "a") + "/GAMENAME/GAMENAME.save", path);
        Assert.True(Directory.Exists(Path.Combine(root, "a", "GAMENAME")));
    }
}
