using System;
using UnityEngine;

/// <summary>Loads assets by address (their Resources path here) and hands each to its caller the next frame, as an asynchronous load does.</summary>
public class AdressablePrefabDownloader
{
    public static AdressablePrefabDownloader Instance { get; } = new AdressablePrefabDownloader();

    public void LoadObjectLocalizedAsset<T>(string address, Action<T> onLoaded) where T : UnityEngine.Object
    {
        T asset = Resources.Load<T>(address);
        Debug.Log($"[AdressablePrefabDownloader] {typeof(T).Name} '{address}' loaded: {asset != null}");
        MonoManager.Invoke(() => onLoaded(asset));
    }
}
