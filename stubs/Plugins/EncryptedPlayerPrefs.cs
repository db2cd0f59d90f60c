// Stand-in for the EncryptedPlayerPrefs plug-in, not the plug-in itself: a plain pass-through to
// PlayerPrefs under the same key, with no encryption (PlayerPrefs.HasKey sees the same keys).
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static string GetString(string key) { return PlayerPrefs.GetString(key); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
}
