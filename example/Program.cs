// The start: the host's part only. Builds the splash scene (build 0) the way its scene file
// holds it, then runs the host loop until the game has made the main menu (build 1) active.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main()
    {
        // Kept through every load: the overlays and the managers that later scenes find.
        GameObject managers = new GameObject("Managers");
        managers.SetActive(false);
        managers.AddComponent<DontDestroy_OnLoad>();
        Loading_Manager LM = Engine.Fill(managers.AddComponent<Loading_Manager>());
        Ad_Interstitial AI = managers.AddComponent<Ad_Interstitial>();
        AI.LM = LM;
        Engine.Fill(AI);
        Engine.Fill(managers.AddComponent<Ad_Rewarded>());
        Engine.Fill(managers.AddComponent<AnalyticsManager>());
        managers.SetActive(true);

        Build<Unity_IAP>("Unity_IAP");
        Build<GPGS_Manager>("GPGS_Manager");

        // The splash screen itself.
        GameObject splash = new GameObject("Splash");
        splash.SetActive(false);
        GoToMainMenu GTM = Engine.Fill(splash.AddComponent<GoToMainMenu>());
        GTM.Duration = 2;
        Engine.Fill(splash.AddComponent<InstantiateMusic>());
        splash.AddComponent<NeverSleepScript>();
        Engine.Fill(splash.AddComponent<GameVersionNumber>());
        splash.AddComponent<Ad_Request_Interstitial>();
        splash.AddComponent<Ad_Request_Rewarded>();
        splash.SetActive(true);

        int scene = SceneManager.GetActiveScene().buildIndex;
        Console.WriteLine("[Host] scene " + scene + " active");
        while (scene != 1 && !Engine.HasQuit && Time.realtimeSinceStartup < 30)
        {
            Engine.Step(0.02f);
            if (SceneManager.GetActiveScene().buildIndex != scene)
            {
                scene = SceneManager.GetActiveScene().buildIndex;
                Console.WriteLine("[Host] scene " + scene + " active at " + Time.time.ToString("0.00") + " s");
            }
        }
        Console.WriteLine("[Host] Loading_Screen " + (LM.Loading_Screen.activeSelf ? "shown" : "hidden") + ", Black_Screen " + (LM.Black_Screen.activeSelf ? "shown" : "hidden"));
        return 0;
    }

    static void Build<T>(string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        Engine.Fill(g.AddComponent(typeof(T)));
        g.SetActive(true);
    }
}
