// Stand-in for the UniAndroidPermission plug-in and the device's permission dialog. It keeps the
// permissions granted; a request waits for the user's answer, which a test gives with Answer.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPermission
{
    ACCESS_FINE_LOCATION,
    WRITE_EXTERNAL_STORAGE,
}

public static class UniAndroidPermission
{
    public enum Reply { Allow, Deny, DenyAndNeverAskAgain }
    public static readonly HashSet<AndroidPermission> Granted = new HashSet<AndroidPermission>();
    /// <summary>The permissions asked for, in order.</summary>
    public static readonly List<AndroidPermission> Asked = new List<AndroidPermission>();
    static AndroidPermission pending;
    static Action allow, deny, never;

    public static bool IsPermitted(AndroidPermission permission) { return Granted.Contains(permission); }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        Asked.Add(permission);
        Engine.Record("Permission asked: " + permission);
        pending = permission; allow = onAllow; deny = onDeny; never = onDenyAndNeverAskAgain;
    }

    /// <summary>Test: the user answers the open permission dialog.</summary>
    public static void Answer(Reply reply)
    {
        Action call = reply == Reply.Allow ? allow : reply == Reply.Deny ? deny : never;
        if (reply == Reply.Allow) Granted.Add(pending);
        allow = deny = never = null;
        call?.Invoke();
    }

    public static void Reset() { Granted.Clear(); Asked.Clear(); allow = deny = never = null; }
}
