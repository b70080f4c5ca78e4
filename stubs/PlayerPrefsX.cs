// Stand-in for the PlayerPrefsX community script: booleans stored as PlayerPrefs ints (1 true, 0 false).
// Written from the callers; not the script's code.
using UnityEngine;

public class PlayerPrefsX
{
    public static bool GetBool(string name)
    {
        return GetBool(name, false);
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }
}
