// Stand-in for the iOS share sheet plug-in: it keeps what it was asked to share.
using System.Collections.Generic;
using UnityEngine;

public static class iOSShareSheet
{
    /// <summary>Each share: the text and the image path.</summary>
    public static readonly List<KeyValuePair<string, string>> Shared = new List<KeyValuePair<string, string>>();

    public static void Share(string text, string imagePath)
    {
        Shared.Add(new KeyValuePair<string, string>(text, imagePath));
        Engine.Record("Share sheet: " + text);
    }
}
