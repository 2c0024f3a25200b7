/*
 * MonoBehaviour with storage-path helpers: one logs Storage.PersistentDataPath, one derives a
 * save-file path from Application.persistentDataPath and creates its folder, and one picks an
 * Android external files directory, preferring removable storage.
 */
using Mercury.Util.Storage;
using System.IO;
using UnityEngine;

public class testSave : MonoBehaviour
{

    public void TestStorage()
    {
        Debug.Log(Storage.PersistentDataPath);
    }


    public string GetDirectoryParent()
    {
        System.IO.DirectoryInfo dataParent = System.IO.Directory.GetParent(Application.persistentDataPath);
        // Climbs four levels in total: for persistentDataPath /a/b/c/d/e/f, dataParent is
        // /a/b/c/d/e, its Parent.Parent is /a/b/c, and GetParent of that gives /a/b. A path fewer
        // than four levels below a root leaves a Parent null and throws here.
        System.IO.DirectoryInfo baseDirectory = System.IO.Directory.GetParent(dataParent.Parent.Parent.FullName);
        string basePath = baseDirectory.FullName; // WITHOUT Slash

        // Creates the folder on first use so the returned file path can be written to.
        if (!System.IO.Directory.Exists(basePath + "/" + "GAMENAME" + "/"))
        {
            System.IO.Directory.CreateDirectory(basePath + "/" + "GAMENAME" + "/");
        }

        return basePath + "/" + "GAMENAME" + "/" + "GAMENAME" + ".save";
    }

    string GetAndroidExternalFilesDir()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //Array of external storages on device
                AndroidJavaObject[] externalFilesDirs = currentActivity.Call<AndroidJavaObject[]>("getExternalFilesDirs", null);
                AndroidJavaObject emulated = null;
                AndroidJavaObject sdCard = null;
                // The last emulated entry and the last removable, non-emulated entry seen are
                // kept; others are ignored.
                for (int i = 0; i < externalFilesDirs.Length; i++)
                {
                    AndroidJavaObject directory = externalFilesDirs[i];
                    using (AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment"))
                    {

                        //Check if storage is removable
                        bool removable = environment.CallStatic<bool>("isExternalStorageRemovable", directory);
                        //Check if storage is emulated
                        bool emulatedCheck = environment.CallStatic<bool>("isExternalStorageEmulated", directory);
                        if (emulatedCheck)
                        {
                            emulated = directory;
                        }
                        else
                            if (removable && !emulatedCheck)
                        {
                            sdCard = directory;
                        }
                    }
                }
                //Return the SD card file directory
                if (sdCard != null)
                {
                    return sdCard.Call<string>("getAbsolutePath");
                }
                // Used only when no SD card was found; if no entry was emulated either, emulated
                // is still null and this call throws.
                return emulated.Call<string>("getAbsolutePath");
            }
        }
    }
}
