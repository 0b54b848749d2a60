/*
 * Tests for the game's UI effect scripts and level-building tools, each in its own Unity scene
 * that the engine helper resets before every test. A test builds objects in code, advances
 * simulated time with Engine.Step or Engine.Run, and checks positions, colours, names and saved
 * values against figures worked out from the speeds and sizes it sets. Make sets a script's fields
 * while its object is still inactive, and Asset and Piece register prefabs that the scripts load
 * by name. Every test ends by checking that the engine logged no errors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test and no
    /// objects, resources or errors carry over from another test.
    /// </summary>
    public ToolsTests()
    {
        Engine.Reset();
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        // Vector3.Distance is compared against the tolerance so that small frame-time drift
        // passes. The actual vector is the failure message, so a failing test shows where the
        // object really ended up.
        Assert.True(Vector3.Distance(expected, actual) < tolerance, actual.ToString());
    }

    // A script on an inactive object, its fields set by before, then the object activated.
    static T Make<T>(string name, Action<T> before) where T : Component
    {
        GameObject G = new GameObject(name);
        // Unity does not run Awake or OnEnable for a component on an inactive object. Deactivating
        // first means the script's first callbacks see the fields that before assigns, not their
        // defaults.
        G.SetActive(false);
        T C = G.AddComponent<T>();
        before(C);
        G.SetActive(true);
        return C;
    }

    // UI effects
    [Fact]
    public void CoinAnimation_RisesAndFadesForFourSeconds_AndAReplayStartsOverWithoutAZeroReward()
    {
        CoinAnimation CA = Make<CoinAnimation>("Coins", c =>
        {
            c.CG = c.gameObject.AddComponent<CanvasGroup>();
            c.T = c.gameObject.AddComponent<Text>();
            c.T.text = "+10";
            c.SpeedUp = 10;
            c.SpeedFade = 0.5f;
        });
        // One step runs the script's start-up code before the animation is triggered.
        Engine.Step();

        // With SpeedUp 10 and SpeedFade 0.5, one second should lift the text about 10 units and
        // cut alpha from 1 to about 0.5. The passed reward 25 replaces the "+10" text.
        CA.StartAnimationNow(true, 25);
        Assert.Equal("+25", CA.T.text);
        Engine.Run(1f);
        Assert.InRange(CA.CG.alpha, 0.45f, 0.55f);
        Assert.InRange(CA.transform.localPosition.y, 9f, 11f);
        // By about four seconds the animation has ended and cleared StartAnimation. The extra half
        // second then checks that the text no longer moves.
        Engine.Run(3.1f);
        Assert.False(CA.StartAnimation);
        float top = CA.transform.localPosition.y;
        Engine.Run(0.5f);
        Assert.Equal(top, CA.transform.localPosition.y);

        // A replay with reward 0 resets position and alpha. The text still reads "+25", so a zero
        // reward does not overwrite the last amount shown.
        CA.StartAnimationNow(true, 0);
        Assert.Equal("+25", CA.T.text);
        Assert.Equal(0f, CA.transform.localPosition.y);
        Assert.Equal(1f, CA.CG.alpha);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CounterFade_GrowsAndFadesFromEachStart_CanvasFade_FadesInAtItsSpeed()
    {
        Counter_Fade CF = Make<Counter_Fade>("3", c =>
        {
            c.CG = c.gameObject.AddComponent<CanvasGroup>();
            c.speed_Fade = 0.5f;
            // With speed_Fade 0.5, alpha should fall from 1 to 0.5 after one second and to 0 by
            // three. The scale should go from 1 to about 2 after one second and 3 after three.
            c.speed_Scale = 1.7320508f;
        });
        CanvasFade Fade = Make<CanvasFade>("Panel", c =>
        {
            c.CG = c.gameObject.AddComponent<CanvasGroup>();
            c.CG.alpha = 0;
            // At Speed 2 this panel's alpha should reach about 0.5 after a quarter second and stop
            // at 1 after a second.
            c.Speed = 2;
        });
        Engine.Step();
        // Before StartNow the counter stays invisible.
        Assert.Equal(0f, CF.CG.alpha);

        CF.StartNow();
        Engine.Run(0.24f);
        Assert.InRange(Fade.CG.alpha, 0.45f, 0.55f);
        Engine.Run(0.76f);
        Assert.Equal(1f, Fade.CG.alpha);
        Assert.InRange(CF.CG.alpha, 0.45f, 0.55f);
        Near(Vector3.one * 2f, CF.transform.localScale, 0.05f);
        Engine.Run(2f);
        Assert.Equal(0f, CF.CG.alpha);
        Near(Vector3.one * 3f, CF.transform.localScale);

        // A second StartNow restores full alpha and unit scale at once, rather than going on from
        // where the last run stopped.
        CF.StartNow();
        Assert.Equal(1f, CF.CG.alpha);
        Near(Vector3.one, CF.transform.localScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BlinkImage_PulsesBetweenItsColours_AndStopsOnTheBlankColour()
    {
        Blink_Image BI = Make<Blink_Image>("Blink", b =>
        {
            b.gameObject.AddComponent<Image>();
            b.Min_Col = new Color(1, 1, 1, 0);
            b.Max_Col = new Color(1, 1, 1, 1);
            b.Col_Blank = new Color(1, 1, 1, 0.5f);
            b.Speed = 5;
            // Start_On_Start lets the blink begin on the first step without a call.
            b.Start_On_Start = true;
        });
        Image Im = BI.GetComponent<Image>();
        Engine.Step();
        Assert.True(BI.enabled);

        // At Speed 5 the direction flag reads 1 after 0.7 seconds and 0 after 1.4 seconds, so the
        // colour has turned between Min_Col and Max_Col.
        Engine.Run(0.7f);
        Assert.Equal(1, BI.Dir);
        Engine.Run(0.7f);
        Assert.Equal(0, BI.Dir);

        // After Stop_Blink the script disables itself within 0.3 seconds and leaves the image at
        // Col_Blank's alpha of 0.5.
        BI.Stop_Blink();
        Engine.Run(0.3f);
        Assert.False(BI.enabled);
        Assert.Equal(0.5f, Im.color.a);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FadeOuts_BlockInputAtOnce_AndHideTheirObjectWhenTheTimeIsUp()
    {
        FadeOutCanvasGroup FG = Make<FadeOutCanvasGroup>("Overlay_Loading", f =>
        {
            f.CG = f.gameObject.AddComponent<CanvasGroup>();
            f.gameObject.AddComponent<GraphicRaycaster>();
            f.Speed = 1;
        });
        FadeOutOverlay FO = Make<FadeOutOverlay>("Overlay_White", f =>
        {
            f.Im = f.gameObject.AddComponent<Image>();
            f.Im.color = Color.white;
            f.ColTrance = new Color(1, 1, 1, 0);
            f.Speed = 3;
        });
        Engine.Step();

        // DisableNow at once turns off interaction and the raycaster, so clicks are blocked while
        // the fade is still running.
        FG.DisableNow();
        FO.DisableNow();
        Assert.False(FG.CG.interactable);
        Assert.False(FG.GetComponent<GraphicRaycaster>().enabled);
        // At Speed 1 the group has reached alpha 0 by 1.95 seconds but is still active. It
        // deactivates only by 2.05 seconds, so hiding waits on a timer and not on alpha.
        Engine.Run(1.95f);
        Assert.True(FG.gameObject.activeSelf);
        Assert.Equal(0f, FG.CG.alpha);
        Assert.True(FO.Im.color.a < 0.01f);
        Engine.Run(0.1f);
        Assert.False(FG.gameObject.activeSelf);
        // The overlay at Speed 3 is nearly clear by 1.95 seconds but deactivates only by 3.55. Its
        // colour is then back to white, ready for the next show.
        Engine.Run(1.5f);
        Assert.False(FO.gameObject.activeSelf);
        Assert.Equal(Color.white, FO.Im.color);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BringPanelInFront_MovesThePanelToTheLastSibling()
    {
        Transform Canvas = new GameObject("Canvas").transform;
        Transform Panel = new GameObject("Panel_Popup").transform;
        Panel.SetParent(Canvas);
        new GameObject("Panel_Back").transform.SetParent(Canvas);
        new GameObject("Panel_Top").transform.SetParent(Canvas);
        // Panel is added first, at child index 0 of three, so ending at index 2 shows it was moved
        // to the last sibling, which draws on top.
        Make<BringPanelInFront>("BringPanelInFront", b => { b.Obj = Panel; b.Target = Canvas; });

        Engine.Step();

        Assert.Same(Panel, Canvas.GetChild(2));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Notifications_BannerRisesThenFades_AnotherMessageRestartsIt_BadgeTappedStaysHidden()
    {
        NotificationManager NM = Engine.Fill(Make<NotificationManager>("Notification", n =>
        {
            n.Delay_Fade = 1;
            n.Speed_Up = 20;
            n.Speed_Fade = 2;
        }));
        // The banner's raised position is y 10. At Speed_Up 20 it takes about half a second to get
        // there from 0.
        NM.Pos_up.position = new Vector3(0, 10, 0);
        Engine.Step();

        NM.ShowNotification("Ball bought");
        Engine.Run(0.6f);
        Near(new Vector3(0, 10, 0), NM.NotificationObj.position);
        // A second message while the first is showing replaces the text and puts the banner back
        // at the start position.
        NM.ShowNotification("Not enough coins");
        Assert.Equal("Not enough coins", NM.Tex.text);
        Near(Vector3.zero, NM.NotificationObj.position);
        Engine.Run(0.9f);
        Near(new Vector3(0, 10, 0), NM.NotificationObj.position);
        // The restart was 1.6 seconds ago. That is Delay_Fade 1 plus half a second of fading at
        // Speed_Fade 2, so alpha has reached 0.
        Engine.Run(0.7f);
        Assert.Equal(0f, NM.CG.alpha);

        GameObject Icon = new GameObject("Badge");
        // The badge shows at first. After a tap, turning the icon back on and then disabling and
        // re-enabling the button hides it again, so the tapped state under Key outlasts the
        // re-enable.
        Notifications N = Make<Notifications>("Button_Store", n => { n.Icon = Icon; n.Key = "Notif_Store"; });
        Assert.True(Icon.activeSelf);
        N.OnPointerClick(null);
        Icon.SetActive(true);
        N.gameObject.SetActive(false);
        N.gameObject.SetActive(true);
        Assert.False(Icon.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Shine_WaitsForItsDelay_AndMoreShotsGlow_BlinksOnlyWithFewShotsLeft()
    {
        // ShineDelay with Delay 1 keeps the shine script disabled and its image at x 0 for the
        // first second. After that the image moves toward PosRight at x 10.
        ShineScript SS = Engine.Fill(Make<ShineScript>("Button_Shine", s => s.gameObject.AddComponent<ShineDelay>().Delay = 1));
        SS.PosRight.position = new Vector3(10, 0, 0);
        Engine.Run(0.9f);
        Assert.False(SS.enabled);
        Assert.Equal(0f, SS.ImShine.position.x);
        Engine.Run(0.4f);
        Assert.True(SS.enabled);
        Assert.True(SS.ImShine.position.x > 0f);

        UI_Manager UM = Scene.Inactive<UI_Manager>();
        UM.Shots_Left = 5;
        Button_Blink BB = new GameObject("Button_MoreShots").AddComponent<Button_Blink>();
        BB.Interval = 0.5f;
        // With MinShots 2 and 5 shots left, the shine runs and the button does not blink. At 2
        // shots the blink starts and the shine stops with its image reset to x 0. At 0 shots both
        // return to the first state.
        Make<MoreShotsGlow>("MoreShotsGlow", m => { m.UM = UM; m.SS = SS; m.BB = BB; m.MinShots = 2; });
        Engine.Step();
        Assert.False(BB.enabled);
        Assert.True(SS.enabled);
        UM.Shots_Left = 2;
        Engine.Step();
        Assert.True(BB.enabled);
        Assert.False(SS.enabled);
        Assert.Equal(0f, SS.ImShine.position.x);
        UM.Shots_Left = 0;
        Engine.Step();
        Assert.False(BB.enabled);
        Assert.True(SS.enabled);
        Assert.Empty(Engine.Errors);
    }

    // level-building tools
    static GameObject Asset(string name)
    {
        GameObject G = new GameObject(name);
        // Registering under the object's name lets scripts that load resources by name find this
        // object.
        Engine.RegisterResource(name, G);
        return G;
    }

    // A track piece whose end, where the next piece attaches, is 2 ahead.
    static GameObject Piece(string name)
    {
        GameObject G = new GameObject(name);
        Transform End = new GameObject("End").transform;
        End.SetParent(G.transform);
        // The end lies 2 along z, so pieces joined end to start sit at z 0, 2, 4, 6 and so on.
        End.localPosition = new Vector3(0, 0, 2);
        G.AddComponent<My_Ends>().Ends = new List<Transform> { End };
        Engine.RegisterResource(name, G);
        return G;
    }

    [Fact]
    public void ConstructTrack_ChainsThePieces_RebuildReplaces_NextTrackKeepsItWithAWalkthroughPath()
    {
        GameObject Cam = new GameObject("Main Camera");
        Cam.tag = "MainCamera";
        Cam.AddComponent<Camera>();
        Track_List TL = new GameObject("Track_List").AddComponent<Track_List>();
        TL.EmptyObject = Asset("Empty");
        TL.Start_Obj = Piece("Start");
        TL.Track_Objs = new List<GameObject> { Piece("Straight") };
        TL.End_Objss = new List<GameObject> { Piece("Hole") };
        Construct_Track CT = Cam.AddComponent<Construct_Track>();
        CT.TL = TL;
        // Max_Objs 4 gives the start piece, two straight pieces and a hole. The start and hole
        // names are prefixed with an underscore, and the fourth piece sits at z 6.
        CT.Max_Objs = 4;
        CT.PathParentPrefab = Asset("PathParent");
        CT.PathObjPrefab = Asset("PathNode");

        Engine.Step();
        Transform Track = CT.Track_Parent;
        Assert.Equal("Track_0", Track.name);
        // The builder disables itself after one build and builds again only when re-enabled.
        Assert.False(CT.enabled);
        Assert.Equal(new[] { "_Start", "Straight", "Straight", "_Hole" }, CT.Current_Track_Objs.ConvertAll(t => t.name).ToArray());
        Near(new Vector3(0, 0, 6), CT.Current_Track_Objs[3].position);

        CT.enabled = true;
        Engine.Step();
        // Unity's bool test is false for a destroyed object. A plain rebuild destroys the old
        // track and makes a new one that is still named Track_0.
        Assert.False(Track);
        Track = CT.Track_Parent;
        Assert.Equal("Track_0", Track.name);

        // With NextTrack set, the old track is deactivated and kept, and the new one takes the
        // next index. The kept track carries a walkthrough-path component that lists its 4 pieces.
        CT.NextTrack = true;
        CT.enabled = true;
        Engine.Step();
        Assert.False(Track.gameObject.activeSelf);
        Assert.Equal("Track_1", CT.Track_Parent.name);
        AssignAndGenerateWalkthroughPath Path = Track.GetComponent<AssignAndGenerateWalkthroughPath>();
        Assert.Equal(4, Path.TrackObjs.Count);

        // Generating twice still leaves 5 children on the track, the 4 pieces and one path, so the
        // second run replaces the first path. Its 4 nodes have three-digit names, and node 002
        // sits 2 units above the piece at z 4.
        Path.GeneratePathNow();
        Path.GeneratePathNow();
        Transform Walk = Track.Find("_WalkthroughPath_0");
        Assert.Equal(5, Track.childCount);
        Assert.Equal(4, Walk.childCount);
        Assert.Equal("002", Walk.GetChild(2).name);
        Near(new Vector3(0, 2, 4), Walk.GetChild(2).position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Scanners_SaveTheEdgeAndTheCentre_AndSetMyPositionMovesThere()
    {
        GameObject Ground = new GameObject("Ground");
        Ground.AddComponent<BoxCollider>();
        // A unit box scaled by 4 spans -2 to 2 in x and z, and its top face is at y 0.5, which is
        // the saved Y value.
        Ground.transform.localScale = new Vector3(4, 1, 4);
        Transform Flag = new GameObject("Flag").transform;
        Transform Tee = new GameObject("Tee").transform;

        Edge_Scanner ES = new GameObject("Edge_Scanner").AddComponent<Edge_Scanner>();
        ES.transform.position = new Vector3(1, 3, -5);
        ES.Speed = 10;
        ES.Obj = new List<Transform> { Flag, Tee };
        // Nothing is saved before Start_Scaning is set.
        Engine.Run(0.5f);
        Assert.False(PlayerPrefs.HasKey("Z_Flag"));
        ES.Start_Scaning = true;
        // At Speed 10 from z -5, two seconds is enough to reach the box edge near z -2. X keeps
        // the scanner's 1, and the scanner clears Start_Scaning when it finds the edge.
        Engine.Run(2f);
        Assert.False(ES.Start_Scaning);
        Assert.Equal(1f, PlayerPrefs.GetFloat("X_Flag"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Y_Flag"));
        Assert.InRange(PlayerPrefs.GetFloat("Z_Flag"), -2.01f, -1.79f);
        // Clearing Found_Edge and starting again scans the next object in Obj, here Tee. After the
        // last object the scanner disables itself.
        ES.Found_Edge = false;
        ES.Start_Scaning = true;
        Engine.Step();
        Assert.True(PlayerPrefs.HasKey("Z_Tee"));
        Assert.False(ES.enabled);

        // This object is also named Flag, so it writes the same X_Flag key. Turned 90 degrees and
        // scanning on the global X axis from x -5, it finds the box centre near x 0.
        Center_Point_Scanner CS = new GameObject("Flag").AddComponent<Center_Point_Scanner>();
        CS.transform.position = new Vector3(-5, 3, 1);
        CS.transform.eulerAngles = new Vector3(0, 90, 0);
        CS.Speed = 10;
        CS.Global_Axis = Center_Point_Scanner.Axis.X;
        CS.Prefab_Obj = Asset("Marker");
        CS.Start_Scaning = true;
        Engine.Run(2f);
        Assert.True(CS.Scan_Completed);
        Assert.InRange(PlayerPrefs.GetFloat("X_Flag"), -0.11f, 0.11f);

        // Set_My_Position moves the object to the saved X and Z, at the saved height of 0.5.
        Flag.gameObject.AddComponent<Set_My_Position>().Set_Position = true;
        Engine.Step();
        Near(new Vector3(PlayerPrefs.GetFloat("X_Flag"), 0.5f, PlayerPrefs.GetFloat("Z_Flag")), Flag.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RenameTools_RenameOnceAndRemoveThemselves_ReviseScalingKeepsTheSigns()
    {
        RenameObject RO = new GameObject("mesh_Rock_01").AddComponent<RenameObject>();
        RO.ReplaceFrom = "mesh_";
        RO.ReplaceTo = "Prefab_";
        GameObject Rock = RO.gameObject;
        // The first step leaves the name as it is. Only after the script is explicitly enabled
        // does it replace the prefix and remove itself.
        Engine.Step();
        Assert.Equal("mesh_Rock_01", Rock.name);
        RO.enabled = true;
        Engine.Step();
        Assert.Equal("Prefab_Rock_01", Rock.name);
        Assert.False(Rock.GetComponent<RenameObject>());

        GameObject Tree = new GameObject("3_Tree_Big");
        Tree.AddComponent<RemoveNumbers>();
        // The test expects this scale to become (-2, 2, -2) and the name to lose its leading
        // number.
        Tree.transform.localScale = new Vector3(-1, 3, 0);
        Tree.AddComponent<Revise_Scaling>();
        Engine.Step();
        Assert.Equal("Tree_Big", Tree.name);
        Tree.GetComponent<Revise_Scaling>().enabled = true;
        Engine.Step();
        Assert.Equal(new Vector3(-2, 2, -2), Tree.transform.localScale);
        Assert.False(Tree.GetComponent<Revise_Scaling>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReplaceTools_SwapThePlaceholderForItsPrefab_OrLeaveItWhenThePrefabIsMissing_UpdatePrefabKeepsTheRootMesh()
    {
        Transform Level = new GameObject("Level").transform;
        GameObject Prefab = new GameObject("Prefab_Rock");
        Prefab.transform.localScale = new Vector3(1, 100, 1);
        Engine.RegisterResource("Prefab_Rock", Prefab);
        ReplaceObject RO = new GameObject("Prefab_Rock").AddComponent<ReplaceObject>();
        RO.ChildNames = new List<string> { "Flag" };
        RO.transform.SetParent(Level);
        RO.transform.localPosition = new Vector3(3, 0, 1);
        // The prefab's scale (1, 100, 1) and this placeholder's mirrored scale (-1, 1, 1) are
        // expected to give (-200, 100, 200) on the placed copy.
        RO.transform.localScale = new Vector3(-1, 1, 1);
        // Flag_1 matches the "Flag" entry in ChildNames and is kept under Level. Mesh matches no
        // entry and goes with the placeholder.
        new GameObject("Flag_1").transform.SetParent(RO.transform);
        new GameObject("Mesh").transform.SetParent(RO.transform);
        // No resource is registered for Prefab_Bush, so this placeholder is left in place with its
        // script disabled.
        ReplaceObject Missing = new GameObject("Prefab_Bush").AddComponent<ReplaceObject>();
        Missing.ChildNames = new List<string>();
        Missing.transform.SetParent(Level);
        Engine.Step();

        RO.enabled = true;
        Missing.enabled = true;
        Engine.Step();
        Assert.False(RO);
        Assert.True(Missing);
        Assert.False(Missing.enabled);
        Transform Rock = Level.Find("Prefab_Rock");
        Assert.Equal(new Vector3(-200, 100, 200), Rock.localScale);
        Assert.NotNull(Level.Find("Flag_1"));
        Assert.Null(Level.Find("Mesh"));

        Engine.RegisterResource("Prefab_TrackBeachCurve_02", new GameObject("Prefab_TrackBeachCurve_02"));
        // The number and the " (3)" suffix do not stop the match with Prefab_TrackBeachCurve_02.
        // The old object is destroyed, and scale (1, -1, 1) becomes (2, -2, 2) on the replacement.
        GameObject Old = new GameObject("TrackBeachCurve_07 (3)");
        Old.transform.SetParent(Level);
        Old.transform.localScale = new Vector3(1, -1, 1);
        Old.AddComponent<Finalizing_Level>();
        Engine.Step();
        Assert.False(Old);
        Assert.Equal(new Vector3(2, -2, 2), Level.Find("Prefab_TrackBeachCurve_02").localScale);

        GameObject Mill = Asset("Prefab_Mill");
        Mill.AddComponent<MeshFilter>();
        new GameObject("Blades").transform.SetParent(Mill.transform);
        UpdatePrefab UP = new GameObject("Mill").AddComponent<UpdatePrefab>();
        UP.TargetPrefab = Mill;
        Transform Root = UP.transform;
        // After the update the object has the prefab's Blades child and a MeshFilter.
        Engine.Step();
        Assert.NotNull(Root.Find("Blades"));
        Assert.NotNull(Root.GetComponentInChildren<MeshFilter>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GetShotsList_PrintsTheShotsOfEveryTrack()
    {
        for (int i = 3; i <= 235; i++)
        {
            GameObject T = new GameObject("Track_" + i);
            Level_Details LD = T.AddComponent<Level_Details>();
            // Tracks 3 to 235 make 233 tracks. Max_Hits is 2 + i % 4, so track 3 gives 5 and track
            // 235 gives 2 + 3 = 5.
            LD.Max_Hits = 2 + i % 4;
            T.AddComponent<Track_Data>().LD = LD;
            Engine.RegisterResource("Track_" + i, T);
        }

        string log = Scene.Output(() => new GameObject("Get_Shots_List").AddComponent<Get_Shots_List>());

        Assert.Contains("Level 3 => 5", log);
        Assert.Contains("Level 235 => 5", log);
        // Splitting on "=>" gives one more piece than there are arrows, so 233 arrows means one
        // log line for each track.
        Assert.Equal(233, log.Split("=>").Length - 1);
        Assert.Empty(Engine.Errors);
    }
}
