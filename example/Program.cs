// The start. Unity would load the first scene and run its frame loop; here the host does that on
// the engine stand-in: it registers the SplashScene composition, loads it and runs frames until a
// set time has passed or the game quits, printing what the engine was told.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? Convert.ToSingle(args[0], System.Globalization.CultureInfo.InvariantCulture) : 5f;
        // GAME_SERVER_PORT starts the game-server stand-in on that port; the device is then online,
        // the settings come from it and the IP lookup reaches it as the HTTP proxy. Without it the
        // device is offline.
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        GameServer server = null;
        if (!string.IsNullOrEmpty(port))
        {
            server = new GameServer(System.IO.Path.Combine(AppContext.BaseDirectory, "GameServer"), Convert.ToInt32(port));
            Environment.SetEnvironmentVariable("http_proxy", server.Url);
            PlayerManagment.OurAPIGetLink = server.Url + "/settings";
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        Engine.Echo = true;
        Scenes.RegisterAll();
        SceneManager.LoadScene(PlayerManagment.SceneNames.SplashScene.ToString());
        string popUp = string.Empty;
        while (Time.time < seconds && !Application.HasQuit)
        {
            Engine.Step();
            // The pop-up the game shows, once each time it opens.
            string shown = CustomPopUpScript.Instance != null && CustomPopUpScript.Instance.GameCustomPopupPanel.activeSelf
                ? CustomPopUpScript.Instance.TitleText.text + ": " + CustomPopUpScript.Instance.PopUpText.text : string.Empty;
            if (shown != popUp && shown != string.Empty) Console.WriteLine("Pop-up: " + shown);
            popUp = shown;
        }
        if (server != null) server.Dispose();
        Console.WriteLine(Application.HasQuit ? "Quit by the game." : "Ran " + seconds + " s of game time.");
        return 0;
    }
}
