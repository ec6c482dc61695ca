using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's part for the tests: a fresh process state, the device's settings, the game
/// server stand-in, and the SplashScene loaded and run as the example does.
/// </summary>
public static class Host
{
    public static readonly GameServer Server;
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");

    static readonly List<KeyValuePair<FieldInfo, object>> firstValues = new List<KeyValuePair<FieldInfo, object>>();

    static Host()
    {
        foreach (Type t in typeof(APIScript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
        Server = new GameServer(Path.Combine(AppContext.BaseDirectory, "GameServer"));
        // The IP lookup's fixed address reaches the stand-in, as the README's start does.
        Environment.SetEnvironmentVariable("http_proxy", Server.Url);
    }

    public static string Settings { get { return Server.Url + "/settings"; } }

    /// <summary>
    /// A new process: every static of the game and the stand-ins back to its first value. With
    /// keepPrefs the device's stored data stays, as between two launches.
    /// </summary>
    public static void NewProcess(bool keepPrefs = false)
    {
        foreach (var first in firstValues)
        {
            object value = first.Value;
            if (value is IList list && !(value is Array))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(item);
                value = copy;
            }
            first.Key.SetValue(null, value);
        }
        Engine.Reset();
        Application.OpenedUrls.Clear();
        AndroidDevice.Reset();
        UniAndroidPermission.Reset();
        Assets.SimpleAndroidNotifications.NotificationManager.Scheduled.Clear();
        GoogleMobileAds.Api.StandIn.Reset();
        AudienceNetwork.StandIn.Reset();
        UnityEngine.Purchasing.StandIn.Asked.Clear();
        UnityEngine.Purchasing.StandIn.Paid.Clear();
        iOSShareSheet.Shared.Clear();
        PlayerPrefs.FilePath = prefs;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        if (!keepPrefs) File.Delete(prefs);
        UnityEngine.Random.Source = new System.Random(1);
        PlayerManagment.OurAPIGetLink = Settings;
        Scenes.RegisterAll();
    }

    /// <summary>Launches the game: the first scene loads and runs for the given time.</summary>
    public static void Launch(RuntimePlatform platform = RuntimePlatform.Android, bool online = false, bool keepPrefs = false, float seconds = 0.5f)
    {
        NewProcess(keepPrefs);
        Device(platform, online);
        Load(PlayerManagment.SceneNames.SplashScene, seconds);
    }

    public static void Device(RuntimePlatform platform, bool online)
    {
        Application.platform = platform;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public static void Load(PlayerManagment.SceneNames scene, float seconds = 0.5f)
    {
        SceneManager.LoadScene(scene.ToString());
        Engine.Run(seconds);
    }

    /// <summary>A player's tap on the control of that name in the loaded scene; a disabled button does nothing.</summary>
    public static void Press(string name)
    {
        GameObject control = GameObject.Find(name);
        Assert.True(control != null, name + " is not in the scene");
        UnityEngine.UI.Button button = control.GetComponent<UnityEngine.UI.Button>();
        if (button.enabled) button.onClick.Invoke();
    }

    /// <summary>The pointer at a point of the screen, held or not, for some frames.</summary>
    public static void Pointer(Vector3 at, bool held, int frames = 1)
    {
        Input.mousePosition = at;
        Input.SetMouseButton(held);
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    public static string Stored(PhoenixDatabaseKey.DatabaseKey key) { return DatabaseScript.GetData(key); }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
