// Stands in for the outside PlayerPrefsX script: bools, Vector3s and int/bool arrays kept in
// PlayerPrefs under the same key (a bool as the int 1/0, the others as ';'-joined text).
// A missing key reads as false, Vector3.zero or an empty array.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void SetVector3(string key, Vector3 value)
    {
        PlayerPrefs.SetString(key, string.Join(";", Text(value.x), Text(value.y), Text(value.z)));
    }

    public static Vector3 GetVector3(string key)
    {
        string[] parts = Parts(key);
        if (parts.Length < 3)
            return Vector3.zero;
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
            float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    }

    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(";", values));
    }

    public static int[] GetIntArray(string key)
    {
        return Array.ConvertAll(Parts(key), int.Parse);
    }

    public static void SetBoolArray(string key, bool[] values)
    {
        PlayerPrefs.SetString(key, string.Join(";", Array.ConvertAll(values, v => v ? "1" : "0")));
    }

    public static bool[] GetBoolArray(string key)
    {
        return Array.ConvertAll(Parts(key), s => s == "1");
    }

    static string Text(float value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }

    static string[] Parts(string key)
    {
        return PlayerPrefs.GetString(key).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
