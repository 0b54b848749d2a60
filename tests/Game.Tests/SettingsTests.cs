/*
 * Drives the settings canvas through Play Games sign-in and through saving and loading the
 * profile, and checks the first-time choice of button controls on a UI_Manager. MakeSettingsScene
 * links a SettingsCanvas to a GPGS_Manager, hides its overlay and popup, runs one frame so both
 * start, and then opens the settings. The tests call the canvas handlers and advance a frame for
 * each result. The refusal test never calls PlayGamesStandIn.AllowSignIn, and the other tests call
 * it before signing in. Sign-in messages appear in T_Popup, save and load messages in Tex_Popup.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    public SettingsTests()
    {
        Engine.Reset();
    }

    static SettingsCanvas MakeSettingsScene(out GPGS_Manager GM)
    {
        GM = new GameObject("GPGS_Manager").AddComponent<GPGS_Manager>();
        SettingsCanvas SC = new GameObject("SettingsCanvas").AddComponent<SettingsCanvas>();
        SC.GM = GM;
        Engine.Fill(SC);
        // Hidden before the first frame, so the tests can see OnLoginClick and the sign-in result
        // turn them on and off.
        SC.G_Overlay.SetActive(false);
        SC.PopupGPGS.SetActive(false);
        Engine.Step();
        SC.OpenSettings();
        return SC;
    }

    [Fact]
    public void LoginRefused_LeavesIsLoggedInUnset_AndShowsTheLoginButtonAgain()
    {
        SettingsCanvas SC = MakeSettingsScene(out GPGS_Manager GM);
        Assert.True(SC.ButtonLogin.activeSelf);

        // While the sign-in is pending, the login button is hidden and the overlay shows; the
        // result arrives one frame later.
        SC.OnLoginClick();
        Assert.False(SC.ButtonLogin.activeSelf);
        Assert.True(SC.G_Overlay.activeSelf);

        Engine.Step();

        // A refused sign-in writes no IsLoggedIn key at all, rather than writing 0. It brings back
        // the login button, shows the failure popup and leaves the name at Guest.
        Assert.False(PlayerPrefs.HasKey("IsLoggedIn"));
        Assert.True(SC.ButtonLogin.activeSelf);
        Assert.False(SC.G_Overlay.activeSelf);
        Assert.True(SC.PopupGPGS.activeSelf);
        Assert.Contains("failed", SC.T_Popup.text);
        Assert.Equal("Guest", SC.T_Name.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LoginAllowed_WritesIsLoggedIn_AndShowsTheName()
    {
        SettingsCanvas SC = MakeSettingsScene(out GPGS_Manager GM);
        PlayGamesStandIn.AllowSignIn("Ada");

        SC.OnLoginClick();
        Engine.Step();

        // An accepted sign-in stores IsLoggedIn as 1 and shows the player name in both
        // GPGS_Manager and the canvas, with Save in place of Login.
        Assert.Equal(1, PlayerPrefs.GetInt("IsLoggedIn", 0));
        Assert.Equal("Ada", GM.PlayerName);
        Assert.Equal("Ada", SC.T_Name.text);
        Assert.False(SC.ButtonLogin.activeSelf);
        Assert.True(SC.ButtonSave.activeSelf);
        Assert.False(SC.G_Overlay.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SaveProfile_SignedOut_AsksForSignIn()
    {
        SettingsCanvas SC = MakeSettingsScene(out GPGS_Manager GM);
        PlayerPrefs.SetInt("Credits", 70);

        // Signed out, saving shows a sign-in prompt and writes no saved game, even though there
        // are credits to save.
        SC.Save_Profile();
        Engine.Step();

        Assert.True(SC.PopupGPGS.activeSelf);
        Assert.Contains("sign in", SC.T_Popup.text);
        Assert.Empty(PlayGamesStandIn.SavedGames);
    }

    [Fact]
    public void SaveThenLoadProfile_SignedIn_RestoresTheProgress()
    {
        SettingsCanvas SC = MakeSettingsScene(out GPGS_Manager GM);
        PlayGamesStandIn.AllowSignIn("Ada");
        SC.OnLoginClick();
        Engine.Step();
        // An int, a per-ball status and a float are set after sign-in, so the save and load cover
        // each kind of key.
        PlayerPrefs.SetInt("Credits", 70);
        PlayerPrefs.SetInt("Ball_3_Status", 1);
        PlayerPrefs.SetFloat("Best_Time_1", 12.5f);

        SC.Save_Profile();
        // The test waits two frames for the save, and two for the load, before reading the popup.
        Engine.Step();
        Engine.Step();
        Assert.Contains("saved", SC.Tex_Popup.text);

        // Changing or deleting each value means the assertions below pass only if loading wrote
        // the saved values back.
        PlayerPrefs.SetInt("Credits", 5);
        PlayerPrefs.DeleteKey("Ball_3_Status");
        PlayerPrefs.DeleteKey("Best_Time_1");
        SC.Load_Profile();
        Engine.Step();
        Engine.Step();

        Assert.Contains("loaded", SC.Tex_Popup.text);
        Assert.Equal(70, PlayerPrefs.GetInt("Credits"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ball_3_Status"));
        Assert.Equal(12.5f, PlayerPrefs.GetFloat("Best_Time_1"));
    }

    [Fact]
    public void SetFirstButtonControls_ThroughUIManager_LeavesButtonsOnTheRight()
    {
        // A SettingsManager is in the scene, and the objects below give SetFirst_ButtonControls
        // the input, ring and instruction objects it touches.
        new GameObject("SettingsManager").AddComponent<SettingsManager>();

        UI_Manager UM = Scene.Inactive<UI_Manager>();
        Input_Control IC = UM.gameObject.AddComponent<Input_Control>();
        Instruction_Manager IM = UM.gameObject.AddComponent<Instruction_Manager>();

        UM.IC = IC;
        UM.ButtonsLeft = new List<GameObject> { new GameObject("ButtonLeft") };
        UM.ButtonsRight = new List<GameObject> { new GameObject("ButtonRight") };
        IC.SliderLeft = new GameObject("SliderLeft").AddComponent<Slider>();
        IC.SliderRight = new GameObject("SliderRight").AddComponent<Slider>();
        IC.ButtonsHorizontal = new GameObject("ButtonsHorizontal");
        IC.ButtonsVertical = new GameObject("ButtonsVertical");
        GameObject Ring = new GameObject("Ring");
        Ring.SetActive(false);
        // The ring's right anchor is moved to x 5, so the last assertion can tell that the ring
        // was placed at the right-hand position.
        UM.RA = Engine.Fill(Ring.AddComponent<Ring_Animation>());
        UM.RA.PosRight.position = new Vector3(5, 0, 0);
        IM.UM = UM;
        IM.IC = IC;
        IM.UpDownButtons = new List<Image>();
        Engine.Fill(IM);
        Engine.Fill(IM.SS);
        // Each instruction canvas gets a GraphicRaycaster before the call.
        foreach (Canvas C in new[] { IM.C_Powerups, IM.C_Swipe, IM.C_ButtonsVertical, IM.C_Shoot, IM.C_ButtonsHorizontal })
            C.gameObject.AddComponent<GraphicRaycaster>();

        UM.SetFirst_ButtonControls();

        // The GetInt defaults (1 and 0) are the opposite of the expected values, so a missing key
        // fails. The first-time setup stores InputType 0 and ControlSide 1 and keeps only the
        // right-hand buttons.
        Assert.Equal(0, PlayerPrefs.GetInt("InputType", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("ControlSide", 0));
        Assert.True(UM.ButtonsRight[0].activeSelf);
        Assert.False(UM.ButtonsLeft[0].activeSelf);
        Assert.Equal(new Vector3(5, 0, 0), UM.RA.MainObj.position);
    }
}
