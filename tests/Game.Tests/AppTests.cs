using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AppTests
{
    public AppTests()
    {
        // Runs before every test, because xUnit creates a new instance per test; the culture is
        // en-GB unless a test changes it, and en-GB is what makes English the detected language.
        Engine.Reset();
        CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
        CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        // These statics keep their value across tests, so a popup already shown or a scene already
        // visited in one test would otherwise change the outcome of the next.
        UpdatePopup.ShownUpdatePopup = false;
        Detect_Exit_Button.isVisited = false;
        lock (AndroidJavaObject.calls) AndroidJavaObject.calls.Clear();
    }

    /// <summary>
    /// The saved LanguageIndex is a position in this list: English is 0, Dutch 1 and French 3,
    /// which is what the asserts on LanguageIndex expect. LanguageNames in MakeTranslations follows
    /// the same order.
    /// </summary>
    static readonly List<SystemLanguage> GameLanguages = new List<SystemLanguage> {
        SystemLanguage.English, SystemLanguage.Dutch, SystemLanguage.Spanish, SystemLanguage.French,
        SystemLanguage.German, SystemLanguage.Russian, SystemLanguage.Italian, SystemLanguage.Portuguese };

    // The translation manager with English and Dutch texts, and Camera.main's list with one label
    // (text 1). The device language (the test thread's UI culture) is detected in Awake.
    static Translation_Manager MakeTranslations(List<SystemLanguage> languages, out Text label)
    {
        GameObject texts = new GameObject("Translation_Manager");
        // Kept inactive until its fields are filled, since Awake only runs once the object is
        // active; SetActive(true) below is where the device language is detected.
        texts.SetActive(false);
        Translation_Manager TM = texts.AddComponent<Translation_Manager>();
        TM.AvailableLanguages = languages;
        TM.LanguageNames = new[] { "en", "nl", "es", "fr", "de", "ru", "it", "pt" };
        // The inspector texts, used as they are when the device language is not offered; ID 1
        // gives "store?".
        TM.TranslatedText = new[] { "play?", "store?" };
        TM.PTE = texts.AddComponent<PreTranslated_English>();
        TM.PTE.ListTextData = new[] { "Play", "Store" };
        TM.PTD = texts.AddComponent<PreTranslated_Dutch>();
        TM.PTD.ListTextData = new[] { "Spelen", "Winkel" };
        Engine.Fill(TM);
        texts.SetActive(true);

        label = new GameObject("Label").AddComponent<Text>();
        // The test expects this size to become the best-fit maximum, with best fit switched on.
        label.fontSize = 30;
        // ID 1 picks the second entry, so "Store" in English and "Winkel" in Dutch.
        label.gameObject.AddComponent<Translation_ID>().MyID = 1;
        GameObject cam = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera, whose list names the labels to retranslate.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<TranslationElementsList>().ElementList = new[] { label.GetComponent<Translation_ID>() };
        return TM;
    }

    static AddText MakeAddText(int id, string toAdd)
    {
        GameObject G = new GameObject("Coins_Label");
        // Built inactive so that AddText sees T, TextID and ToAdd when it starts; ID 0 with After
        // gives "Play" followed by " 50".
        G.SetActive(false);
        AddText AT = G.AddComponent<AddText>();
        AT.T = G.AddComponent<Text>();
        AT.TextID = id;
        AT.ToAdd = toAdd;
        AT.Align = AddText.Alignment.After;
        G.SetActive(true);
        return AT;
    }

    [Fact]
    public void Translation_DetectsTheDeviceLanguage_ThenAChangeRetranslates_AndIsKeptForTheNextLaunch()
    {
        Translation_Manager TM = MakeTranslations(GameLanguages, out Text label);
        Engine.Step();
        // en-GB is detected as English, which is at index 0 of GameLanguages.
        Assert.Equal(0, PlayerPrefs.GetInt("LanguageIndex", -1));
        Assert.Equal("Store", label.text);
        Assert.True(label.resizeTextForBestFit);
        Assert.Equal(30, label.resizeTextMaxSize);
        AddText AT = MakeAddText(0, " 50");
        Assert.Equal("Play 50", AT.T.text);

        // Index 1 is Dutch, and the camera's label is retranslated at once without a frame step.
        TM.OnLanguageManuallyChanged(1);
        Assert.Equal("Winkel", label.text);
        // The test turns the object off and on again so AddText rebuilds its text after the
        // change; it is only checked after the re-enable.
        AT.gameObject.SetActive(false);
        AT.gameObject.SetActive(true);
        Assert.Equal("Spelen 50", AT.T.text);
        Engine.Run(5.1f);

        UnityEngine.Object.Destroy(TM.gameObject);
        UnityEngine.Object.Destroy(Camera.main.gameObject);
        // The step lets the destroys take effect before the second launch. That launch must then
        // read the saved index: en-GB alone would give English, but Dutch is expected.
        Engine.Step();
        TM = MakeTranslations(GameLanguages, out label);
        Engine.Step();
        Assert.Equal(SystemLanguage.Dutch, TM.CurrentLanguage);
        Assert.Equal("Winkel", label.text);
        Engine.Run(5.1f);
        Assert.Empty(Engine.Errors);

        // A fresh engine with no saved index, so the French culture decides. No step is needed,
        // because detection ran in Awake during MakeTranslations; French sits at index 3.
        Engine.Reset();
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        TM = MakeTranslations(GameLanguages, out label);
        Assert.Equal(SystemLanguage.French, TM.CurrentLanguage);
        Assert.Equal(3, PlayerPrefs.GetInt("LanguageIndex", -1));
    }

    [Fact]
    public void Translation_DeviceLanguageNotOffered_KeepsTheInspectorTexts_AndSavesNoIndex()
    {
        List<SystemLanguage> noEnglish = new List<SystemLanguage>(GameLanguages);
        // English is replaced by Japanese, so the en-GB device language is not in the list.
        noEnglish[0] = SystemLanguage.Japanese;
        MakeTranslations(noEnglish, out Text label);
        Engine.Run(5.1f);

        Assert.False(PlayerPrefs.HasKey("LanguageIndex"));
        Assert.Equal("store?", label.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ClearAllData_EmptiesThePrefs_ClearsAgainAfterASecond_AndQuitsTwoSecondsLater()
    {
        // Activated only after T and B are set. The first step shows the prompt text.
        ClearAllData CAD = Scene.Inactive<ClearAllData>();
        CAD.T = CAD.gameObject.AddComponent<Text>();
        CAD.B = new GameObject("Button").AddComponent<Button>();
        CAD.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal("Click to erase all data & cache", CAD.T.text);
        PlayerPrefs.SetInt("Credits", 500);
        PlayerPrefs.SetInt("Levels_Played", 12);

        CAD.OnClearAll();
        Assert.False(CAD.B.interactable);
        Assert.False(PlayerPrefs.HasKey("Credits"));
        Assert.False(PlayerPrefs.HasKey("Levels_Played"));
        // Timeline from OnClearAll: a key written at 0.5 s is gone again by 1.05 s, which is the
        // second clear after about a second. At 2.95 s the app has not quit, but it has by 3.15 s,
        // two seconds after that second clear.
        Engine.Run(0.5f);
        PlayerPrefs.SetInt("Credits", 7);
        Engine.Run(0.55f);
        Assert.False(PlayerPrefs.HasKey("Credits"));
        Assert.StartsWith("Done!", CAD.T.text);
        Assert.False(Engine.HasQuit);
        Engine.Run(1.9f);
        Assert.False(Engine.HasQuit);
        Engine.Run(0.2f);
        Assert.True(Engine.HasQuit);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ControlsChosenInSettings_AreNotOverwrittenByTheDefaults_AndPlaceTheRing()
    {
        new GameObject("DefaultControls").AddComponent<DefaultControls>();
        // With no saved choice, DefaultControls writes InputType 1.
        Assert.Equal(1, PlayerPrefs.GetInt("InputType"));
        SettingsManager SM = new GameObject("SettingsManager").AddComponent<SettingsManager>();
        SM.OnControlsChanged(0);
        SM.SetSide_Right();
        // After the settings chose 0, a second DefaultControls must leave that value alone.
        new GameObject("DefaultControls").AddComponent<DefaultControls>();
        Assert.Equal(0, PlayerPrefs.GetInt("InputType"));

        GameObject Ring = new GameObject("Ring");
        // Inactive so PosRight can be placed before the ring starts. With the right side chosen by
        // SetSide_Right, the ring's MainObj must land at (4, 0, 0).
        Ring.SetActive(false);
        Ring_Animation RA = Engine.Fill(Ring.AddComponent<Ring_Animation>());
        RA.PosRight.position = new Vector3(4, 0, 0);
        Ring.SetActive(true);
        Assert.Equal(new Vector3(4, 0, 0), RA.MainObj.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Logs_AreWrittenWithTheirKind_AndClearLogsEmptiesItsText_OrDoesNothingWithoutOne()
    {
        // Scene.Output captures what is written meanwhile; a log with no kind is written as
        // "[Log]" and kind 2 as "[Log 2]".
        string log = Scene.Output(() => { LogManager.AddLog("saved"); LogManager.AddLog("lost", 2); });
        Assert.Contains("[Log] saved", log);
        Assert.Contains("[Log 2] lost", log);

        ClearLogs CL = new GameObject("ClearLogs").AddComponent<ClearLogs>();
        // Called once with no Text assigned: it must do nothing, and the empty Engine.Errors at
        // the end confirms that nothing failed.
        CL.OnClickMe();
        CL.T = CL.gameObject.AddComponent<Text>();
        CL.T.text = "line 1\nline 2";
        CL.OnClickMe();
        Assert.Equal("", CL.T.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SocialLinks_AndRateUs_OpenTheirPages_AndRateUsSavesTheAnswer()
    {
        GameObject Buttons = new GameObject("Social");
        // A null event system is enough, since the click handlers only open a page.
        PointerEventData click = new PointerEventData(null);
        // Left inactive so UI_Manager's own start-up does not run; only PoupRateUs is needed here.
        UI_Manager UM = Scene.Inactive<UI_Manager>();
        UM.PoupRateUs = new GameObject("Popup_RateUs");

        string log = Scene.Output(() =>
        {
            Buttons.AddComponent<On_Facebook_Click>().OnPointerClick(click);
            Buttons.AddComponent<On_Twitter_Click>().OnPointerClick(click);
            Buttons.AddComponent<On_Youtube_Click>().OnPointerClick(click);
            UM.OnRateUS_Yes();
        });
        Assert.Contains("OpenURL: https://www.facebook.com/", log);
        Assert.Contains("OpenURL: https://twitter.com/", log);
        Assert.Contains("OpenURL: https://www.youtube.com/", log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.minigolf", log);
        Assert.Equal("done", PlayerPrefs.GetString("Rating_Response"));
        Assert.False(UM.PoupRateUs.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // A level cleared at Selected_Level, as End_Trigger reports it.
    static bool RateUsAfterClearing(UI_Manager UM, int level, bool online)
    {
        UM.Selected_Level = level;
        UM.HasInternetConnection = online;
        // Hidden first so the result reflects only this call.
        UM.PoupRateUs.SetActive(false);
        UM.Open_Panel_Level_Completed(0);
        return UM.PoupRateUs.activeSelf;
    }

    [Fact]
    public void RateUs_AsksOnceAtItsLevels_OnlyOnline_UnlessNotNow_AndNeverAfterNeverAsk()
    {
        Engine.RegisterResource("BestRecord", new GameObject("BestRecord"));
        // Three hundred texts, so every translation ID the completed panel looks up below 300
        // finds an entry.
        MakeTranslations(GameLanguages, out _).TranslatedText = Enumerable.Repeat("text", 300).ToArray();
        UI_Manager UM = Engine.Fill(Scene.Inactive<UI_Manager>());
        UM.AH.AM = UM.gameObject.AddComponent<AchievementManager>();
        Engine.Fill(UM.IC).ClickTimer = 1;
        UM.ShotsRequired = 3;

        // The sequence: level 8 offline does not ask, and level 9 is not an asking level. Level 8
        // online asks once but not twice. After Not Now, level 18 asks even offline. After Never
        // Ask, level 27 online does not ask and "deny" is saved.
        Assert.False(RateUsAfterClearing(UM, 8, false));
        Assert.False(RateUsAfterClearing(UM, 9, true));
        Assert.True(RateUsAfterClearing(UM, 8, true));
        Assert.False(RateUsAfterClearing(UM, 8, true));
        UM.OnRateUS_NotNow();
        Assert.True(RateUsAfterClearing(UM, 18, false));
        UM.OnRateUS_NeverAsk();
        Assert.False(UM.PoupRateUs.activeSelf);
        Assert.False(RateUsAfterClearing(UM, 27, true));
        Assert.Equal("deny", PlayerPrefs.GetString("Rating_Response"));
        Engine.Run(0.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Share_TakesTheScreenshot_WritesIt_AndOpensTheShareSheet()
    {
        GlobalShare GS = Engine.Fill(new GameObject("GlobalShare").AddComponent<GlobalShare>());
        GS.ImObj.SetActive(false);
        string file = Path.Combine(Application.persistentDataPath, "screencapture.png");
        // Deleted first so that File.Exists below proves this run wrote the screenshot.
        File.Delete(file);

        // UI_Manager's share button takes the screenshot.
        UI_Manager UM = Scene.UI();
        UM.GS = GS;
        UM.OnClick_Share();
        // After 0.1 s the screenshot is on the preview image at full screen width.
        Engine.Run(0.1f);
        Assert.True(GS.ImObj.activeSelf);
        Assert.Equal(Screen.width, GS.Im.sprite.texture.width);

        GS.Share_Screenshot();
        Assert.True(File.Exists(file));
        // The share sheet is not opened by 0.1 s after Share_Screenshot, but it is by 0.25 s.
        // AndroidJavaObject.calls records each Java call as text.
        Engine.Run(0.1f);
        Assert.DoesNotContain(AndroidJavaObject.calls, c => c.Contains("startActivity"));
        Engine.Run(0.15f);
        Assert.Contains("android.content.Intent.setType(image/png)", AndroidJavaObject.calls);
        Assert.Contains(AndroidJavaObject.calls, c => c.EndsWith("startActivity(android.content.Intent)"));
        Assert.Empty(Engine.Errors);
    }

    // fetched: the checker's request is answered before the popup and button start.
    static UpdateChecker MakeUpdateScene(out UpdatePopup UP, out UpdateButton UB, int attempts = 3, bool fetched = false)
    {
        UpdateChecker UC = new GameObject("UpdateChecker").AddComponent<UpdateChecker>();
        UC.MaxAttempts = attempts;
        // Advances 0.04 s so the checker's request completes before the popup and button exist.
        if (fetched) Engine.Run(0.04f);
        GameObject DRM = new GameObject("DailyRewardManager");
        // Inactive so the reward manager's own code does not run; the popup only needs a reference
        // to it.
        DRM.SetActive(false);
        UP = new GameObject("UpdatePopup").AddComponent<UpdatePopup>();
        UP.DRM = DRM.AddComponent<DailyRewardManager>();
        Engine.Fill(UP).PopupUpdate.SetActive(false);
        UB = new GameObject("UpdateButton").AddComponent<UpdateButton>();
        UB.CG = UB.gameObject.AddComponent<CanvasGroup>();
        UB.SS = Engine.Fill(new GameObject("Shine").AddComponent<ShineScript>());
        return UC;
    }

    [Fact]
    public void UpdateCheck_Offline_TriesMaxAttemptsTimes_ThreeSecondsApart_AndShowsNoUpdate()
    {
        UpdateChecker UC = MakeUpdateScene(out UpdatePopup UP, out UpdateButton UB);
        Engine.Run(0.1f);
        Assert.Equal(2, UC.MaxAttempts);
        Assert.False(UP.PopupUpdate.activeSelf);
        Engine.Run(2.8f);
        Assert.Equal(2, UC.MaxAttempts);
        Engine.Run(3.3f);
        Assert.Equal(0, UC.MaxAttempts);
        Engine.Run(5f);
        Assert.Equal(0, UC.MaxAttempts);
        Assert.False(UC.IsResultArrived);
        Assert.Equal(0f, UB.CG.alpha);
        Assert.True(UB.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UpdateAvailable_ShowsThePopupWithItsMessageOncePerRun_AndTheButtonShines()
    {
        // The device writes decimals with a comma; versions keep their dot.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        using LocalWeb web = new LocalWeb(url => url == "http://updates.example/minigolf/updatepopup.txt" ? "2.0\nNew levels!" : "");
        // One attempt, answered before the popup starts. Every other URL gets an empty body.
        UpdateChecker UC = MakeUpdateScene(out UpdatePopup UP, out UpdateButton UB, 1, true);
        Assert.Equal(2f, UC.ServerVersion);
        Engine.Step();
        Assert.True(UP.PopupUpdate.activeSelf);
        Assert.Equal("New levels!", UP.T.text);
        Assert.Equal(1f, UB.CG.alpha);
        Assert.True(UB.SS.enabled);

        string log = Scene.Output(UP.OnClickUpdateNow);
        Assert.False(UP.PopupUpdate.activeSelf);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.minigolf", log);
        UP.DRM.UpdatePopup = UP.PopupUpdate;
        // After OK, CurrentVersion is expected to be 1, not the server's 2.0.
        UP.DRM.OnUpdaetPopup_OK();
        Assert.Equal(1f, PlayerPrefs.GetFloat("CurrentVersion", 0));

        // Second scene in the same run: an update is still reported, but the popup stays hidden
        // because UpdatePopup.ShownUpdatePopup is still set. Only the constructor clears it
        // between tests.
        SceneManager.LoadScene(1);
        Engine.Step();
        UC = MakeUpdateScene(out UP, out UB, 1, true);
        Assert.True(UC.IsUpdateAvailable);
        Engine.Step();
        Assert.False(UP.PopupUpdate.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ConnectionCheck_FollowsTheConnection_AndKeepsCheckingAcrossScenes()
    {
        ConnectionManager CM = new GameObject("ConnectionManager").AddComponent<ConnectionManager>();
        // Connected while LocalWeb answers, and disconnected within 0.1 s once it is disposed.
        using (new LocalWeb())
        {
            Engine.Run(0.1f);
            Assert.True(CM.isConnected);
        }
        Engine.Run(0.1f);
        Assert.False(CM.isConnected);

        SceneManager.LoadScene(1);
        using (new LocalWeb())
            Engine.Run(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Unity-style bool conversion is false for a destroyed object, so this checks that the
        // manager survived the scene load.
        Assert.True(CM);
        Assert.True(CM.isConnected);
        Assert.Empty(Engine.Errors);
    }

    static void Launch_SolutionAndSorryScene(out GameObject popup, out GameObject exit)
    {
        // Solution gets a frame of its own before the sorry popup and exit button are made.
        new GameObject("Solution").AddComponent<Solution>();
        Engine.Step();
        Msg_Sorry MS = new GameObject("Msg_Sorry").AddComponent<Msg_Sorry>();
        MS.Popup = popup = new GameObject("Popup_Sorry");
        popup.SetActive(false);
        Detect_Exit_Button DEB = new GameObject("Exit").AddComponent<Detect_Exit_Button>();
        DEB.ExitButton = exit = new GameObject("Button_Exit");
        Engine.Step();
    }

    [Fact]
    public void Solution_SetsLevelsPlayedToTheFirstUnscoredLevel_AndSorryShowsOnce()
    {
        // Levels 1 to 9 have a best of 3 shots and Levels_Played starts at 245; the test expects 9
        // after launch.
        PlayerPrefs.SetInt("Levels_Played", 245);
        for (int i = 1; i <= 9; i++)
            PlayerPrefs.SetInt("Best_Shots_" + i, 3);

        Launch_SolutionAndSorryScene(out GameObject popup, out GameObject exit);
        Assert.Equal(9, PlayerPrefs.GetInt("Levels_Played"));
        Assert.True(popup.activeSelf);
        Assert.False(exit.activeSelf);

        // Once a visit is marked, a second launch keeps 9, leaves the sorry popup hidden and shows
        // the exit button.
        Detect_Exit_Button.isVisited = true;
        Launch_SolutionAndSorryScene(out popup, out exit);
        Assert.Equal(9, PlayerPrefs.GetInt("Levels_Played"));
        Assert.False(popup.activeSelf);
        Assert.True(exit.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
