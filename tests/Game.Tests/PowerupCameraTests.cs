/*
 * Drives the power-up tray, the level intro camera, the instruction tips and the free camera
 * through scenes stepped frame by frame, checking what PlayerPrefs, panels and timers hold after
 * each step. Power-up tests share the fields that PowerupScene fills. In that scene the selection
 * components carry price and MaxTime, and the in-use components act on the ball or on the input
 * controller. Camera tests get their wired components from LevelUI through out parameters and call
 * their handlers directly instead of through touches on buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerupCameraTests
{
    public PowerupCameraTests()
    {
        // xUnit creates a new instance for each test, so Engine.Reset runs before every one of
        // them.
        Engine.Reset();
    }

    // ---- power-ups ----

    PowerUp_Controller PC;
    /// <summary>
    /// Filled by PowerupScene; the tests read their state and call their click handlers directly.
    /// </summary>
    Input_Control IC;
    NotificationManager_PP NM;
    Powerup_Laser_Selection PLS;
    Powerup_Jump_Selection PJS;
    Powerup_Stop_Selection PSS;
    Powerup_Laser_InUse PLI;
    Powerup_Jump_InUse PJI;
    Powerup_Stop_InUse PSI;
    Rigidbody Ball;

    // The level's power-up tray and popup, joined as the scene joins them; tutorial already seen.
    void PowerupScene()
    {
        PlayerPrefs.SetInt("PowerUpInstructions", 1);
        new GameObject("AchievementManager").AddComponent<AchievementManager>();
        AchievementHolder AH = new GameObject("AchievementHolder").AddComponent<AchievementHolder>();
        NM = Scene.Build<NotificationManager_PP>(n => { n.Delay_Fade = 0.2f; n.Speed_Up = 50; n.Speed_Fade = 2; });
        Ball = new GameObject("Ball").AddComponent<Rigidbody>();
        PC = Scene.Build<PowerUp_Controller>(p => p.SpeedScale = 5);
        // Disabled, so it gets no frame updates of its own; the tests call TouchAreaOut themselves
        // and read isPredctionLine.
        IC = Scene.Build<Input_Control>(i => i.enabled = false);
        // All three selections share one controller, one notification popup and one achievement
        // holder. The laser costs 50 coins, and the jump and stop cost 40; each has a MaxTime of 2
        // seconds.
        PLS = Scene.Build<Powerup_Laser_Selection>(s => { s.PC = PC; s.NM = NM; s.AH = AH; s.Price = 50; s.MaxTime = 2; });
        PJS = Scene.Build<Powerup_Jump_Selection>(s => { s.PC = PC; s.NM = NM; s.AH = AH; s.Price = 40; s.MaxTime = 2; });
        PSS = Scene.Build<Powerup_Stop_Selection>(s => { s.PC = PC; s.NM = NM; s.AH = AH; s.Price = 40; s.MaxTime = 2; });
        PLI = Scene.Build<Powerup_Laser_InUse>(u => { u.IC = IC; u.PC = PC; u.PLS = PLS; u.AH = AH; });
        PJI = Scene.Build<Powerup_Jump_InUse>(u => { u.PC = PC; u.PJS = PJS; u.Ball = Ball; u.JumpForce = 5; u.AH = AH; });
        PSI = Scene.Build<Powerup_Stop_InUse>(u => { u.PC = PC; u.PJS = PSS; u.Ball = Ball; u.AH = AH; });
        (PC.PLI, PC.PJI, PC.PSI, IC.PJI, IC.PSI) = (PLI, PJI, PSI, PJI, PSI);
        // One frame lets the new components run their start-up before a test touches them.
        Engine.Step();
    }

    [Fact]
    public void Laser_BoughtWithCoins_SelectedInThePopup_ShowsTheGuideLineForItsTime()
    {
        PowerupScene();
        PlayerPrefs.SetInt("Credits", 49);
        PurchasePowerups buy = Scene.Build<PurchasePowerups>(b => { b.PowerUp = b.DefaultPowerup = PowerUp_Controller.Powerups.Laser; b.PLS = PLS; });
        Engine.Step();
        // 49 credits is one short of the laser's price of 50, so the buy button is dimmed to alpha
        // 0.6 and cannot be clicked.
        Assert.False(buy.CG.interactable);
        Assert.Equal(0.6f, buy.CG.alpha);
        // With no lasers in stock, selecting raises the "empty" notification and starts its GoUp
        // movement instead of filling a slot.
        PLS.OnClickMe();
        Assert.Equal("Laser power up is empty!", NM.Tex.text);
        Assert.Equal(NotificationManager_PP.NotificationState.GoUp, NM.NS);

        PlayerPrefs.SetInt("Credits", 120);
        // One frame is enough for the button to see the new balance and become clickable again.
        Engine.Step();
        Assert.True(buy.CG.interactable);

        // Buying takes the price once, leaving 120 - 50 = 70 credits and one laser in stock.
        buy.OnClickMe();
        Engine.Step();
        Assert.Equal(70, PlayerPrefs.GetInt("Credits"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLasers"));

        PC.OnPopup_Enabled();
        // The laser takes the first slot, PowerUp1, and is ready but not yet spent.
        PLS.OnClickMe();
        Engine.Step();
        Assert.Equal(PowerUp_Controller.Powerups.Laser, PC.PowerUp1);
        Assert.Equal(Powerup_Laser_Selection.Powerup_State.ReadyToUse, PLS.LaserState);

        // Closing the popup spends the selected laser, so the stock drops from 1 to 0 and the
        // prediction line turns on.
        PC.OnPopup_Disabled();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalLasers"));
        Assert.True(IC.isPredctionLine);

        // The timer stands still while the popup is open again.
        Engine.Run(0.5f);
        PC.OnPopup_Enabled();
        float left = PLI.T;
        Engine.Run(1f);
        Assert.Equal(left, PLI.T);
        PC.OnPopup_Disabled();

        // Running time is 0.5 s so far, and 1.6 s more makes 2.1 s, past the 2 s MaxTime. The
        // laser therefore ends: the line goes off, no power-up is active and the selection returns
        // to Empty.
        Engine.Run(1.6f);
        Assert.False(IC.isPredctionLine);
        Assert.Equal(0, PC.CurrentActivePowerUps);
        Assert.Equal(Powerup_Laser_Selection.Powerup_State.Empty, PLS.LaserState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Jump_TapLiftsTheMovingBallOnce_StopCannotJoinIt_DeselectingPacksTheSlots()
    {
        PowerupScene();
        // One of each power-up in stock, so every selection has one to take.
        PlayerPrefs.SetInt("TotalJumps", 1);
        PlayerPrefs.SetInt("TotalLasers", 1);
        PlayerPrefs.SetInt("TotalStops", 1);
        Engine.Step();

        PC.OnPopup_Enabled();
        // Jump and then laser fill both slots, giving two active power-ups.
        PJS.OnClickMe();
        PLS.OnClickMe();
        Engine.Step();
        Assert.Equal(2, PC.CurrentActivePowerUps);
        // Stop is refused while jump is selected: the notification says so and the stop stays
        // unselected.
        PSS.OnClickMe();
        Assert.Equal("Stop power up cannot be used with Jump power up selected!", NM.Tex.text);
        Assert.False(PSS.isSelected);

        // Dropping the first slot moves the second down.
        PJS.OnClickMe();
        Assert.Equal(PowerUp_Controller.Powerups.Laser, PC.PowerUp1);
        Assert.Equal(1, PC.CurrentActivePowerUps);
        Engine.Step();
        // Jump is picked again so it is selected when the popup closes, and closing spends it:
        // TotalJumps goes from 1 to 0.
        PJS.OnClickMe();
        Engine.Step();
        PC.OnPopup_Disabled();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalJumps"));

        // A tap while the ball rolls lifts it; a second tap before the next shot does not.
        Ball.velocity = new Vector3(2, 0, 0);
        // With the ball moving along x, the tap sets its vertical speed to the JumpForce of 5.
        IC.TouchAreaOut();
        Assert.Equal(5f, Ball.velocity.y);
        IC.TouchAreaOut();
        Assert.Equal(5f, Ball.velocity.y);
        // 2.1 s passes both 2 s timers, so jump goes inactive and no power-up is left active.
        Engine.Run(2.1f);
        Assert.False(PJS.isActive);
        Assert.Equal(0, PC.CurrentActivePowerUps);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Stop_TapHaltsTheRollingBall()
    {
        PowerupScene();
        PlayerPrefs.SetInt("TotalStops", 2);
        Engine.Step();
        PC.OnPopup_Enabled();
        PSS.OnClickMe();
        Engine.Step();
        // Two stops in stock; closing the popup spends one, leaving 1, and shows the SwipeTouch
        // hint.
        PC.OnPopup_Disabled();
        Assert.Equal(1, PlayerPrefs.GetInt("TotalStops"));
        Assert.True(PSI.SwipeTouch.activeSelf);

        Ball.velocity = new Vector3(3, 0, 1);
        // After one frame with the ball moving, the hand animation shows.
        Engine.Step();
        Assert.True(PSI.HandAnimation.activeSelf);
        // The tap stops the ball. It is expected to be asleep but still non-kinematic, and
        // AllowedStop is cleared.
        IC.TouchAreaOut();
        Assert.True(Ball.IsSleeping());
        Assert.False(Ball.isKinematic);
        Assert.False(PSI.AllowedStop);
        Assert.Empty(Engine.Errors);
    }

    // ---- cameras, first-time instructions and control choice ----

    // The level's UI object with UI_Manager, Input_Control, Instruction_Manager and
    // Camera_Animation; the first two do not run their own Start and Update here.
    static GameObject LevelUI(out UI_Manager UM, out Input_Control IC, out Instruction_Manager IM, out Camera_Animation CA)
    {
        new GameObject("SettingsManager").AddComponent<SettingsManager>();
        GameObject g = new GameObject("UI_Manager");
        // The object stays inactive while its components are added and wired, so none of them
        // wakes before the cross-references are set; the final SetActive(true) wakes them
        // together.
        g.SetActive(false);
        UM = g.AddComponent<UI_Manager>();
        IC = g.AddComponent<Input_Control>();
        IM = g.AddComponent<Instruction_Manager>();
        CA = g.AddComponent<Camera_Animation>();
        UM.PS = new List<GameObject>();
        // One left and one right button; the intro test checks that the right one is shown.
        UM.ButtonsLeft = new List<GameObject> { new GameObject("ButtonLeft") };
        UM.ButtonsRight = new List<GameObject> { new GameObject("ButtonRight") };
        IM.UpDownButtons = new List<Image>();
        (UM.IC, IC.UM, IM.UM, IM.IC, CA.UM, CA.IC) = (IC, UM, UM, IC, UM, IC);
        // After Engine.Fill runs on the four components, every child object holding a
        // MonoBehaviour, inactive ones included, is deactivated; g itself is left as it is.
        foreach (MonoBehaviour c in new MonoBehaviour[] { UM, IC, IM, CA })
            Engine.Fill(c);
        foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true))
            if (mb.gameObject != g) mb.gameObject.SetActive(false);
        foreach (Component c in new Component[] { UM.RA, IM.SS, IM.PP_1, IM.PP_2, IM.PP_3 })
            Engine.Fill(c);
        // Each instruction canvas gets a GraphicRaycaster; the help test reads C_Shoot's raycaster
        // to see the tips turn input off and back on.
        foreach (Canvas C in new[] { IM.C_Powerups, IM.C_Swipe, IM.C_SwipeHorizontal, IM.C_SwipeVertical, IM.C_ButtonsVertical, IM.C_Shoot, IM.C_ButtonsHorizontal })
            C.gameObject.AddComponent<GraphicRaycaster>();
        // The overlay's fader is added disabled, so it does not run until something enables it.
        FadeOutOverlay FO = IM.C_Overlay.gameObject.AddComponent<FadeOutOverlay>();
        FO.enabled = false;
        Engine.Fill(FO);
        UM.enabled = false;
        IC.enabled = false;
        g.SetActive(true);
        return g;
    }

    [Fact]
    public void LevelIntro_PathEnd_AttachesTheCameraAndFadesIn_AFirstTimerGetsSwipeControls()
    {
        new GameObject("DefaultControls").AddComponent<DefaultControls>();
        // Unlike the returning-player test, no InputType or FirstControls is saved here.
        PlayerPrefs.SetInt("Selected_Level", 2);
        LevelUI(out UI_Manager UM, out Input_Control IC, out Instruction_Manager IM, out Camera_Animation CA);
        Transform target = new GameObject("CamTarget").transform;
        target.position = new Vector3(1, 2, 3);
        CA.Target = target;
        Check_Cam_Path path = new GameObject("CamPath").AddComponent<Check_Cam_Path>();
        path.CA = CA;
        // After the first frame the black image covers the view, the arrow is hidden and the main
        // camera has a field of view of 60.
        Engine.Step();
        Assert.True(CA.iBlack.gameObject.activeSelf);
        Assert.False(CA.Arrow.activeSelf);
        Assert.Equal(60f, CA.MainCam.fieldOfView);

        // The animation event at the end of the camera path.
        path.Enable_Walkthrough();
        Assert.Same(target, CA.MainCam.transform.parent);
        Assert.Equal(target.position, CA.MainCam.transform.position);
        Assert.True(CA.Arrow.activeSelf);
        Assert.True(UM.Panel_In_Game_UI.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstControls"));
        Assert.Equal(1, PlayerPrefs.GetInt("InputType"));
        Assert.True(IC.SwipeArea.activeSelf);
        Assert.False(IC.ButtonsHorizontal.activeSelf);
        Assert.True(UM.ButtonsRight[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Instructions_SwipeH"));
        Assert.Equal(1, PlayerPrefs.GetInt("Instructions_Shoot"));
        Assert.True(IM.PauseGR.enabled);

        // 1.5 s later the black image is gone, the camera animation has disabled itself, BPr is
        // active and zooming has started.
        Engine.Run(1.5f);
        Assert.False(CA.iBlack.gameObject.activeSelf);
        Assert.False(CA.enabled);
        Assert.True(CA.BPr.IsActive);
        Assert.True(IC.IsZoomingStarted);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReturningPlayer_KeepsTheControls_HelpButtonTeachesEachInTurn_HoldingTheClock()
    {
        // InputType 0 together with FirstControls 1 is a player who chose controls before.
        // Set_Camera_Back keeps 0 and shows no tip.
        PlayerPrefs.SetInt("InputType", 0);
        PlayerPrefs.SetInt("FirstControls", 1);
        PlayerPrefs.SetInt("Selected_Level", 4);
        PlayerPrefs.SetInt("GameMode", 1);
        LevelUI(out UI_Manager UM, out Input_Control IC, out Instruction_Manager IM, out Camera_Animation CA);
        CA.Target = new GameObject("CamTarget").transform;
        Engine.Step();
        CA.Set_Camera_Back();
        Assert.Equal(0, PlayerPrefs.GetInt("InputType"));
        Assert.False(PlayerPrefs.HasKey("Instructions_ButtonsV"));
        Assert.False(IM.isInstructionShowing);
        UM.StartTime = true;

        // Manual help starts with the vertical-buttons tip and raises its canvas to sorting order
        // 3. The shoot and pause raycasters stop taking input, and StartTime turns false.
        UM.OpenInstructionsManually();
        Assert.True(IM.Tip_Buttons_V.activeSelf);
        Assert.Equal(3, IM.C_ButtonsVertical.sortingOrder);
        Assert.False(IM.C_Shoot.GetComponent<GraphicRaycaster>().enabled);
        Assert.False(IM.PauseGR.enabled);
        Assert.False(UM.StartTime);

        IM.OnClick_VerticalButtons();
        Assert.True(IM.Tip_Shoot.activeSelf);
        Assert.Equal(3, IM.C_Shoot.sortingOrder);

        // The last tip stores Instructions_ButtonsV as 1, ends the sequence and gives input back
        // to the pause and shoot canvases.
        IM.OnClick_Shoot();
        Assert.Equal(1, PlayerPrefs.GetInt("Instructions_ButtonsV"));
        Assert.False(IM.isInstructionShowing);
        Assert.True(IM.PauseGR.enabled);
        Assert.True(IM.C_Shoot.GetComponent<GraphicRaycaster>().enabled);

        // Seen once, the tips do not come back after a pause.
        IM.CheckForInstructions();
        Assert.False(IM.Tip_Buttons_V.activeSelf);
        Assert.False(IM.isInstructionShowing);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FreeCamera_DragPans_WithinBounds_PinchZooms_BackToGameRestoresTheUI()
    {
        PlayerPrefs.SetInt("Selected_Level", 2);
        FreeCamera F = Scene.Build<FreeCamera>(f =>
        {
            f.MinFOV = 30;
            f.MaxFOV = 60;
            f.SpeedZoom = f.Speed_Zoom = 60;
            // UI_Delay is 0.5 s, which the final Engine.Run(0.6f) outlasts.
            f.SpeedFreeMovement = f.UI_Delay = 0.5f;
            f.Speed_Position = 10;
        });
        F.CamTouch.orthographic = true;
        F.Cam.fieldOfView = 60;
        // The four markers bound panning to -5..5 on both x and z.
        F.TR_X_Min.position = new Vector3(-5, 0, 0);
        F.TR_X_Max.position = new Vector3(5, 0, 0);
        F.TR_Z_Min.position = new Vector3(0, 0, -5);
        F.TR_Z_Max.position = new Vector3(0, 0, 5);
        Engine.Step();

        F.StartFreeCam();
        Assert.True(F.Panel_FreeCam.activeSelf);
        Assert.Same(F.DefaultTransform_2, F.CamTarget.parent);

        // One finger dragging right pans the view left.
        Engine.SetTouch(new Vector2(600, 300));
        F.CountTouchesIn();
        for (int i = 1; i <= 20; i++)
        {
            Engine.SetTouch(new Vector2(600 + 10 * i, 300));
            Engine.Step();
        }
        Assert.True(F.DefaultTransform.position.x < 0);
        Engine.SetTouch();
        F.CountTouchesOut();

        // A position outside the bounds is clamped within one frame: x 20 drops to the maximum of
        // 5, and z -9 rises to the minimum of -5.
        F.DefaultTransform.position = new Vector3(20, 0, -9);
        Engine.Step();
        Assert.Equal(new Vector3(5, 0, -5), F.DefaultTransform.position);

        // Two fingers spreading zoom in.
        Engine.SetTouch(new Vector2(600, 300), new Vector2(700, 300));
        // CountTouchesIn is called once for each finger.
        F.CountTouchesIn();
        F.CountTouchesIn();
        for (int i = 1; i <= 20; i++)
        {
            Engine.SetTouch(new Vector2(600 - 10 * i, 300), new Vector2(700 + 10 * i, 300));
            Engine.Step();
        }
        Assert.True(F.Cam.fieldOfView < 60);

        // CamTarget moves under GameTransform and zooming restarts at once. The panels come back
        // only after the 0.5 s UI_Delay, with the power-up panel still hidden and CamTarget
        // centred.
        F.SetBackToGame();
        Assert.Same(F.GameTransform, F.CamTarget.parent);
        Assert.True(F.IC.IsZoomingStarted);
        Engine.Run(0.6f);
        Assert.True(F.Panel_Shoot.activeSelf);
        Assert.True(F.Panel_Touch.activeSelf);
        Assert.True(F.Panel_Dashboard_SP.activeSelf);
        Assert.False(F.PanelPowerUp.activeSelf);
        Assert.Equal(Vector3.zero, F.CamTarget.localPosition);
        Assert.Empty(Engine.Errors);
    }
}
