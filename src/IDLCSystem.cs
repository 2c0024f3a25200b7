/*
 * Asynchronous access to downloadable Unity asset bundles: update content, fetch the manifest,
 * load or unload bundles and load assets, answering through callbacks with optional progress
 * trackers.
 */
using UnityEngine;
using System;

public delegate void DLCDownloadTracker(string label, float progress);
public delegate void DLCUpdateDelegate(bool isSuccess);
public delegate void DLCLoadDelegate<T> (T asset) where T : UnityEngine.Object;

public interface IDLCSystem
{
    void UpdateContent(string url, DLCUpdateDelegate callback, DLCDownloadTracker tracker = null);

    void FetchManifest(string url, DLCLoadDelegate<AssetBundleManifest> callback, DLCDownloadTracker tracker = null);

    void LoadBundle(string bundleName, DLCLoadDelegate<AssetBundle> callback, DLCDownloadTracker tracker = null);

    void UnloadBundle(string bundleName);

    void LoadAsset(string bundleName, string assetName, DLCLoadDelegate<UnityEngine.Object> callback, DLCDownloadTracker tracker = null);

    /// <summary>
    /// Typed form of LoadAsset, constrained to UnityEngine.Object subtypes just like the callback
    /// it takes.
    /// </summary>
    void LoadAsset<T>(string bundleName, string assetName, DLCLoadDelegate<T> callback, DLCDownloadTracker tracker = null) where T : UnityEngine.Object;
}
