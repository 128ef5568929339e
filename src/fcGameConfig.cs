/*
 * Wraps Unity PlayerPrefs with typed Get and Set pairs. A key must be read with the same type it
 * was written with, because int and bool are kept as ints, float as a float, and string and long
 * as strings. Values written here are flushed to storage by Save.
 */
using UnityEngine;

/// <summary>
/// Key/value settings kept in PlayerPrefs. Get leaves value unchanged and returns false when the key
/// is not stored. bool is kept as 1/0 and long as its decimal string.
/// </summary>
public static class fcGameConfig
{
    public static bool Get(string key, ref int value)
    {
        if (PlayerPrefs.HasKey(key) == false)
            return false;
        value = PlayerPrefs.GetInt(key);
        return true;
    }

    public static bool Get(string key, ref float value)
    {
        if (PlayerPrefs.HasKey(key) == false)
            return false;
        value = PlayerPrefs.GetFloat(key);
        return true;
    }

    public static bool Get(string key, ref bool value)
    {
        if (PlayerPrefs.HasKey(key) == false)
            return false;
        // Any nonzero int reads as true, so a key written with Set(int) can also be read as bool.
        value = PlayerPrefs.GetInt(key) != 0;
        return true;
    }

    public static bool Get(string key, ref string value)
    {
        if (PlayerPrefs.HasKey(key) == false)
            return false;
        value = PlayerPrefs.GetString(key);
        return true;
    }

    public static bool Get(string key, ref long value)
    {
        if (PlayerPrefs.HasKey(key) == false)
            return false;
        long stored;
        // When the key exists but its string is not a decimal long, this Get returns false and
        // leaves value untouched; the other overloads return true whenever the key exists.
        if (long.TryParse(PlayerPrefs.GetString(key), out stored) == false)
            return false;
        value = stored;
        return true;
    }

    public static void Set(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Set(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void Set(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static void Set(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void Set(string key, long value)
    {
        // long does not fit PlayerPrefs' int, so it is kept as its decimal string; for example,
        // 5000000000 is stored as "5000000000".
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Delete(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
