using UnityEngine;

/// <summary>
/// The game's log, written with Debug.Log. Static and holding no objects, so it is safe to call
/// from OnDestroy, also while the application quits.
/// </summary>
public static class LogManager
{
    public static void AddLog(string msg)
    {
        AddLog(msg, 0);
    }

    // kind 0 is a plain entry; other kinds are shown with their number.
    public static void AddLog(string msg, int kind)
    {
        if (kind == 0)
        {
            Debug.Log("[Log] " + msg);
        }
        else
        {
            Debug.Log("[Log " + kind + "] " + msg);
        }
    }
}
