using UnityEngine;

/// <summary>
/// Security keys for module.
/// </summary>
public class PhoenixSecurityKeys {

    /// <summary>
    /// Used as PhoenixSecurity passwords. The UTF-8 length must be 16, 24 or 32 bytes.
    /// </summary>
    public static string locationKey = @"LOCATION_KEY_PLACEHOLDER_32BYTES";
    public static string multiplayerKey = @"LOCATION_KEY_PLACEHOLDER_32BYTES";// should be 32 byte
    public static string playerprefabKey = @"PLAYERPREFS_KEY_PLACEHOLDER_32BY";// should be 32 byte
}
