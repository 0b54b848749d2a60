/*
 * Exercises level gameplay and its obstacles with xunit facts driven by a simulated Engine.
 * BuildLevel builds a fixed-shots level from blank game objects: it registers the track, hole and
 * ball as resources, wires the camera, UI, input and container components to each other, and runs
 * the engine 1.5 s so the timed setup has happened. Shoot and ComeToRest then play a shot and end
 * it by putting the ball to sleep. Child, Asset and FillScene make parented components, prefabs
 * and filled references. The closing facts test Ball_Vector and the obstacle scripts alone,
 * outside any level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    public GameplayTests()
    {
        // xunit makes a new instance for each fact, so this constructor clears the engine and
        // these statics before every test; the offline fact sets Ad_Rewarded.instance itself.
        Engine.Reset();
        Main_Menu_UI.isBonusLevel = false;
        Ad_Rewarded.instance = null;
    }

    // A fixed-shots level scene as the level scene holds it: the main camera (Start_Game, the
    // translations, blocking settings), Cam_UI (UI_Manager, Input_Control, Instruction_Manager),
    // Enable_Track, Ball_Container, the ball follower and its level copy Ball_Vector, the fall
    // detector; the track ("Track_N", with its hole) and the ball come from Resources.
    static Input_Control BuildLevel(int level, int maxHits)
    {
        // Selected_Level must equal the number in the "Track_" resource name below, since both
        // come from level.
        PlayerPrefs.SetInt("Selected_Level", level);
        PlayerPrefs.SetInt("FirstControls", 1);
        PlayerPrefs.SetInt("Instructions_Shoot", 1);
        PlayerPrefs.SetInt("InputType", 0);
        // The level clones this only for a new best shot count: the first fact finds
        // "BestRecord(Clone)" and the replay fact does not.
        Engine.RegisterResource("BestRecord", new GameObject("BestRecord"));

        GameObject track = new GameObject("Track_" + level);
        Level_Details LD = Child<Level_Details>(track, "Level_Details");
        // Max_Hits becomes UM.Shots_Left, which the first fact reads as 3 right after the build.
        LD.Max_Hits = maxHits;
        track.AddComponent<Track_Data>().LD = LD;
        End_Trigger ET = Child<End_Trigger>(track, "Hole");
        // The hole sits at z = 10, and the first fact expects the holed ball to end exactly there.
        ET.transform.position = new Vector3(0, 0, 10);
        ET.Audio_Applause = Asset<AudioSource>("Applause").gameObject;
        Engine.RegisterResource("Track_" + level, track);

        GameObject ball = new GameObject("Ball_1_Prefab");
        ball.tag = "Ball_1";
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<MeshFilter>();
        ball.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        ball.AddComponent<AudioSource>();
        // The ball's AssignPlayerBall is linked to the Ball_Fall_Control on the same prefab before
        // it is registered.
        ball.AddComponent<AssignPlayerBall>().BFC = ball.AddComponent<Ball_Fall_Control>();
        Engine.RegisterResource("Ball_1_Prefab", ball);

        GameObject fall = new GameObject("Fall_Detector");
        fall.tag = "Fall_Detector";
        // Detector height y = -5 decides a fall: in the fall fact a ball at y = -4 is not counted,
        // one at y = -6 is.
        fall.transform.position = new Vector3(0, -5, 0);

        GameObject cam = new GameObject("Main Camera");
        // Unity defers Awake and OnEnable on an inactive object, so the camera's scripts start
        // only at SetActive(true), after every reference below is set.
        cam.SetActive(false);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject texts = new GameObject("Translation_Manager");
        texts.SetActive(false);
        Translation_Manager TM = texts.AddComponent<Translation_Manager>();
        // Entry i reads "text i", so a UI string such as "text 156 : 2" shows which translation
        // index the code picked.
        TM.TranslatedText = Enumerable.Range(0, 300).Select(i => "text " + i).ToArray();
        TranslationElementsList TEL = cam.AddComponent<TranslationElementsList>();
        TEL.ElementList = new Translation_ID[0];
        cam.AddComponent<BlockingProperties>();
        Start_Game SG = cam.AddComponent<Start_Game>();
        SG.MagnetPrefab = Asset<Magnet_Hole_Trigger>("Magnet").gameObject;
        SG.Start_Pos = new GameObject("startposition").transform;
        // The tee is at (1, 0, 0); the first fact checks that the ball was placed there.
        SG.Start_Pos.position = new Vector3(1, 0, 0);
        SG.Ball_Follower = new GameObject("Ball_Follower").transform;
        SG.Ball_Follower.gameObject.AddComponent<TrailRenderer>();
        SG.Ball_Follower.gameObject.AddComponent<Camera_Rotation>().enabled = false;
        Ball_Follow BF = SG.Ball_Follower.gameObject.AddComponent<Ball_Follow>();
        // FillScene gives SG blank objects for its references, so R1 and SC exist only after this
        // call and their settings must follow it.
        FillScene(cam, SG);
        SG.R1.sharedMaterial = new Material((Shader)null);
        SG.SC.TexturesTrack = new Texture[] { new Texture2D(2, 2) };
        SG.SC.TexturesBall = new Texture[] { new Texture2D(2, 2) };
        SG.SC.meshType = new Skins_Container.MeshType[1];
        cam.SetActive(true);
        // TM is assigned only after the camera is active; the translations object itself stays
        // inactive.
        TEL.TM = TM;

        GameObject ui = new GameObject("Cam_UI");
        // Kept inactive for the same reason as the camera: the UI scripts start only once the
        // wiring below is done.
        ui.SetActive(false);
        ui.tag = "Cam_UI";
        UI_Manager UM = ui.AddComponent<UI_Manager>();
        Input_Control IC = ui.AddComponent<Input_Control>();
        Instruction_Manager IM = ui.AddComponent<Instruction_Manager>();
        UM.IC = IC;
        UM.SG = SG;
        UM.PS = new List<GameObject>();
        UM.ButtonsLeft = new List<GameObject>();
        UM.ButtonsRight = new List<GameObject>();
        IC.UM = UM;
        IC.IM = IM;
        IC.Ball_Follower = SG.Ball_Follower;
        IC.BPr = new GameObject("Blocking_Prevention").AddComponent<Blocking_Prevention>();
        // A straight line from (0, 0) to (1, 1), so the slider value passes to the shot unchanged.
        IC.PowerCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        IC.FM = ForceMode.Impulse;
        IC.UpAngle = 20;
        IC.UpSpeed = 40;
        IC.MaxClickDuraton = 0.2f;
        IC.Audio_Hit = Asset<AudioSource>("Audio_Hit").gameObject;
        IC.OutputVector = new GameObject("OutputVector").AddComponent<SphereCollider>().transform;
        // Ball_Vector copies the follower's position and yaw, and IC.BallVector is what the first
        // fact reads the aim from.
        Ball_Vector BV = new GameObject("BallVector").AddComponent<Ball_Vector>();
        BV.BallFollow = SG.Ball_Follower;
        IC.BallVector = BV.transform;
        IM.UM = UM;
        IM.IC = IC;
        IM.UpDownButtons = new List<Image>();
        // Fills UM, IC and IM first: UM.CM, UM.RA, UM.AH, IC.PJI and IC.PSI are objects that exist
        // only after this call, so the next two lines depend on this order.
        FillScene(ui, UM, IC, IM);
        UM.CM.PMM = UM.CM.gameObject.AddComponent<PhotonMultiplayerManager>();
        // The second FillScene deactivates the child objects again, including the one just given
        // the multiplayer manager.
        FillScene(ui, UM.RA, UM.AH, IC.PJI, IC.PSI);
        foreach (Check_RewardedVideo C in new[] { UM.DoubleRev1, UM.DoubleRev2, UM.DoubleRev3 })
            C.gameObject.AddComponent<CanvasGroup>();
        // The extra-shots prompt starts hidden; the offline fact checks it stays hidden when no
        // rewarded video is loaded.
        IC.ExtraShotsPrompt.SetActive(false);
        IC.SMc = null;
        IC.RBGP = null;
        IC.SwipeCamera.orthographic = true;
        ui.SetActive(true);

        GameObject tr = new GameObject("Enable_Track");
        tr.SetActive(false);
        tr.AddComponent<Enable_Track>().UM = UM;
        tr.SetActive(true);

        // Ball_Container gets the follower, blocking prevention, input, start and bot-input
        // references shared with the input control.
        Ball_Container BCo = new GameObject("Ball_Container").AddComponent<Ball_Container>();
        BCo.BF = BF;
        BCo.BPr = IC.BPr;
        BCo.IC = IC;
        BCo.SG = SG;
        BCo.PJI = IC.PJI;
        BCo.PSI = IC.PSI;

        // Level details at 0.1 s, the hole's magnet at 0.5 s, the tee and fall detector at 1 s.
        Engine.Run(1.5f);
        return IC;
    }

    // Fills the scene references with blank objects; the blank scripts stay inactive.
    static void FillScene(GameObject root, params Component[] cs)
    {
        // Engine.Fill gives each listed component blank objects for its references.
        foreach (Component c in cs)
            Engine.Fill(c);
        // Includes inactive children; every script object under root except root itself is
        // switched off, so only the wired components run. Filled objects outside root are left as
        // they are.
        foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            if (mb.gameObject != root) mb.gameObject.SetActive(false);
    }

    /// <summary>
    /// Creates a named child under parent, so the track's Level_Details and Hole are found inside
    /// the track object.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g.AddComponent<T>();
    }

    // A prefab: registered as an asset, so it never runs itself.
    static T Asset<T>(string name) where T : Component
    {
        T c = new GameObject(name).AddComponent<T>();
        // Stored under "Prefabs/" plus its name, the same path the game loads it by.
        Engine.RegisterResource("Prefabs/" + name, c.gameObject);
        return c;
    }

    static Collider BallCollider()
    {
        // Ball_Container.Ball is set once the level has spawned the ball, so this is valid only
        // after BuildLevel.
        return Ball_Container.Ball.GetComponent<Collider>();
    }

    static void Shoot(Input_Control IC, float power)
    {
        // OnSliderChange must run after the value is set and before the click, so the shot takes
        // this power; one step then applies the shot.
        IC.SliderLeft.value = power;
        IC.OnSliderChange();
        IC.On_Shoot_Click();
        Engine.Step();
    }

    // The engine brings a rolling ball to rest: the next frames see it sleeping.
    static void ComeToRest(Input_Control IC, Vector3 at)
    {
        // Moves the ball, then puts it to sleep and steps once so the input code sees a ball at
        // rest there.
        IC.BallR.transform.position = at;
        IC.BallR.Sleep();
        Engine.Step();
    }

    [Fact]
    public void FixedShots_AimWithButtons_Shoot_BallInTheHole_CompletesTheLevel()
    {
        Input_Control IC = BuildLevel(1, 3);
        UI_Manager UM = IC.UM;
        GameObject ball = Ball_Container.Ball;
        // Three shots come from maxHits; the rigidbody is no longer kinematic once the tee setup
        // has run.
        Assert.Equal(3, UM.Shots_Left);
        Assert.Equal(new Vector3(1, 0, 0), ball.transform.position);
        Assert.False(IC.BallR.isKinematic);

        // Right button held 1 s turns the aim 50 * 0.6 = 30 degrees; Ball_Vector follows level.
        IC.RightPressed();
        Engine.Run(1f);
        IC.RightReleased();
        Engine.Step();
        Assert.InRange(IC.BallVector.eulerAngles.y, 29.5f, 30.5f);

        // At power 0.5 the launch speed is 13, and its direction, atan2(x, z) of about 30 degrees,
        // matches the aim turned with the button.
        Shoot(IC, 0.5f);
        Vector3 v = IC.BallR.velocity;
        Assert.InRange(v.magnitude, 12.99f, 13.01f);
        Assert.InRange(Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg, 29.5f, 30.5f);
        // The shot uses one of the three shots.
        Assert.Equal(2, UM.Shots_Left);

        // The ball reaches the hole: the magnet pulls it in and the end trigger takes it.
        Magnet_Hole_Trigger magnet = UM.MHT;
        // One unit short of the hole and stopped, so any forward speed after OnTriggerStay comes
        // from the magnet alone.
        ball.transform.position = new Vector3(0, 0, 9);
        IC.BallR.velocity = Vector3.zero;
        magnet.gameObject.SendMessage("OnTriggerStay", BallCollider());
        Assert.True(IC.BallR.velocity.z > 0);
        UM.EndTrigger.SendMessage("OnTriggerEnter", BallCollider());
        // 0.4 s lets the completion sequence finish before its results are checked.
        Engine.Run(0.4f);

        Assert.True(IC.IsCompleted);
        Assert.False(IC.enabled);
        Assert.False(magnet.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0, 10), ball.transform.position);
        Assert.True(UM.Panel_Level_Completed.activeSelf);
        // A first win on level 1 pays 50 credits, counts one level played and records 1 as the
        // best, since the ball was holed with one shot.
        Assert.Equal(50, PlayerPrefs.GetInt("Credits"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels_Played"));
        Assert.Equal(1, UM.AH.AM.CounterArcadeWin);
        Assert.Equal(1, PlayerPrefs.GetInt("Best_Shots_1"));
        Assert.NotNull(GameObject.Find("BestRecord(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OutOfShots_Offline_AWeakTapIsNoShot_TheLastShotAtRestFailsTheLevel()
    {
        Input_Control IC = BuildLevel(2, 3);
        UI_Manager UM = IC.UM;
        // No internet: the extra-shots video failed to load.
        Ad_Rewarded.instance = new GameObject("Ads").AddComponent<Ad_Rewarded>();
        // A bot recording of the level: each shot ends with its marker once the ball is at rest.
        RecordBot_GamePlay RBGP = IC.RBGP = Scene.Build<RecordBot_GamePlay>(r =>
        {
            r.isRecording = true;
            r.FPS = 10;
            r.SG = UM.SG;
        });

        // At power 0.04 the tap fires no shot: no shot is used and the ball keeps sleeping.
        Shoot(IC, 0.04f);
        Assert.Equal(3, UM.Shots_Left);
        Assert.True(IC.BallR.IsSleeping());

        Shoot(IC, 0.5f);
        // A shot while the ball still rolls is refused.
        IC.SliderLeft.interactable = true;
        Shoot(IC, 0.5f);
        Assert.Equal(2, UM.Shots_Left);
        // At rest the position is stored for fall recovery, blocking prevention turns on, and the
        // recording closes its first shot with one position whose y is 80.
        ComeToRest(IC, new Vector3(1, 0, 4));
        Assert.False(IC.ExtraShotsPrompt.activeSelf);
        Assert.Equal(new Vector3(1, 0, 4), IC.Last_Position);
        Assert.True(IC.BPr.IsActive);
        Assert.Equal(1, RBGP.BGP.TotalShots);
        Assert.Equal(1, RBGP.BGP.Positions.Count(p => p.y == 80));

        // Recording is switched off during a shot: its sampling still stops once the ball rests.
        Shoot(IC, 0.5f);
        // Stops recording while the ball still rolls; the asserts below show no shot is closed and
        // no frame is added over the next 0.5 s.
        RBGP.StopRecordingGamePlay();
        ComeToRest(IC, new Vector3(1, 0, 6));
        Assert.False(UM.Panel_Level_Failed.activeSelf);
        Assert.Equal(1, RBGP.BGP.TotalShots);
        int frames = RBGP.BGP.TotalFrames;
        Engine.Run(0.5f);
        Assert.Equal(frames, RBGP.BGP.TotalFrames);
        // The last shot leaves 0 shots, but the level fails only once the ball is at rest.
        Shoot(IC, 0.5f);
        Assert.Equal(0, UM.Shots_Left);
        Assert.False(UM.Panel_Level_Failed.activeSelf);
        ComeToRest(IC, new Vector3(1, 0, 8));

        // Failure completes the level, freezes the ball and fills the failed text from entry 156;
        // the suffix 2 equals this level's number. No credits are paid.
        Assert.True(IC.IsCompleted);
        Assert.True(UM.Panel_Level_Failed.activeSelf);
        Assert.True(IC.BallR.isKinematic);
        Assert.Equal("text 156 : 2", UM.T_Level_Failed.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Credits"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Completion_AReplayPaysHalf_DoubleRewardsDoublesTheReward_BestShotsKeptUnlessBeaten()
    {
        // Levels_Played 30 is already past level 23, so this win counts as a replay and the count
        // stays at 30.
        PlayerPrefs.SetInt("Levels_Played", 30);
        PlayerPrefs.SetInt("Credits", 1000);
        PlayerPrefs.SetInt("DoubleRewards", 1);
        PlayerPrefs.SetInt("Best_Shots_23", 2);
        Input_Control IC = BuildLevel(23, 5);
        Shoot(IC, 0.5f);
        ComeToRest(IC, new Vector3(0, 0, 5));
        Shoot(IC, 0.5f);
        ComeToRest(IC, new Vector3(0, 0, 8));
        Shoot(IC, 0.5f);
        // Holed on the third shot: 3 does not beat the stored best of 2, so Best_Shots_23 stays 2
        // and no BestRecord is cloned.
        IC.UM.EndTrigger.SendMessage("OnTriggerEnter", BallCollider());
        Engine.Run(0.4f);

        // Level 23 pays 70, a replay half of it, doubled: 70.
        Assert.Equal(1070, PlayerPrefs.GetInt("Credits"));
        // The credits text is the amount followed by entry 115.
        Assert.Equal("70 text 115", IC.UM.T_Level_Credits.text);
        Assert.Equal(30, PlayerPrefs.GetInt("Levels_Played"));
        Assert.Equal(2, PlayerPrefs.GetInt("Best_Shots_23"));
        // The best is shown with two digits, so 2 reads "02".
        Assert.Equal("text 119 : 02", IC.UM.T_Best.text);
        Assert.Null(GameObject.Find("BestRecord(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Swipe_TurnsAndTiltsTheAim_AboveLevelTwo()
    {
        // Level 3 is used because swipe aiming applies only above level two.
        Input_Control IC = BuildLevel(3, 5);
        IC.SetInput_Swipe();
        IC.LerpSpeed = 2;
        IC.SwipeDistanceHMax = 5;
        IC.SwipeDistanceVMax = 5;
        // The touch starts at (640, 360) and then holds at (1000, 600) for 25 frames, a drag to
        // the right and upward.
        Engine.SetTouch(new Vector2(640, 360));
        IC.TouchAreaIn();
        for (int i = 0; i < 25; i++)
        {
            Engine.SetTouch(new Vector2(1000, 600));
            Engine.Step();
        }
        IC.TouchAreaOut();
        Vector3 aim = IC.Ball_Follower.eulerAngles;
        // Yaw turns right, between 1 and 90 degrees. Pitch is negative, and eulerAngles wraps it,
        // so -20 reads as 340, inside 180 to 359.
        Assert.True(aim.y > 1 && aim.y < 90, "yaw " + aim.y);
        Assert.True(aim.x > 180 && aim.x < 359, "pitch " + aim.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BallVector_FollowsItsTargetsPositionAndYawOnly()
    {
        Transform target = new GameObject("Ball_Follower").transform;
        Ball_Vector BV = new GameObject("BallVector").AddComponent<Ball_Vector>();
        BV.BallFollow = target;
        target.position = new Vector3(1, 2, 3);
        target.eulerAngles = new Vector3(30, 45, 20);
        Engine.Step();
        Assert.Equal(new Vector3(1, 2, 3), BV.transform.position);
        Vector3 e = BV.transform.eulerAngles;
        Assert.InRange(e.y, 44.99f, 45.01f);
        // DeltaAngle treats 0 and 360 as equal, so this sum is near zero only when pitch and roll
        // are dropped and yaw alone is copied.
        Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(e.x, 0)) + Mathf.Abs(Mathf.DeltaAngle(e.z, 0)), 0f, 0.01f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BallFallsOffTheCourse_ComesBackToWhereItLastRested_AndTheFallIsCounted()
    {
        Input_Control IC = BuildLevel(4, 5);
        Rigidbody R = IC.BallR;
        TrailRenderer trail = IC.Ball_Follower.GetComponent<TrailRenderer>();
        // The ball first rests at (2, 0, 4), the position the fall recovery must return to.
        Shoot(IC, 0.5f);
        ComeToRest(IC, new Vector3(2, 0, 4));
        Shoot(IC, 0.9f);
        // At y = -4 the ball is still above the detector at -5, so no fall is counted.
        R.transform.position = new Vector3(2, -4, 9);
        Engine.Step();
        Assert.Equal(0, IC.UM.TotalFalls);

        R.transform.position = new Vector3(2, -6, 9);
        Engine.Step();
        // Below the detector the ball goes back to its last rest point with zero velocity, frozen
        // and with its trail off, and the fall is counted.
        Assert.Equal(new Vector3(2, 0, 4), R.transform.position);
        Assert.Equal(Vector3.zero, R.velocity);
        Assert.True(R.isKinematic);
        Assert.False(trail.enabled);
        Assert.Equal(1, IC.UM.TotalFalls);
        // The freeze ends within 0.12 s, and the trail is back within a further 0.3 s.
        Engine.Run(0.12f);
        Assert.False(R.isKinematic);
        Engine.Run(0.3f);
        Assert.True(trail.enabled);

        // Once the level is over a fall is no longer counted.
        IC.IsCompleted = true;
        R.transform.position = new Vector3(2, -6, 9);
        Engine.Step();
        Assert.Equal(1, IC.UM.TotalFalls);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SceneryBetweenCameraAndRestingBall_TurnsTransparent_AndComesBack()
    {
        Input_Control IC = BuildLevel(5, 5);
        BlockingProperties BP = Camera.main.GetComponent<BlockingProperties>();
        BP.Diff = Shader.Find("Diffuse");
        BP.STrans = Shader.Find("Transparent");
        BP.CTrans = new Color(1, 1, 1, 0.3f);
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>();
        // The wall starts red with the diffuse shader, so the change and the restore can be
        // compared.
        wall.AddComponent<MeshRenderer>().sharedMaterial = new Material(BP.Diff) { color = Color.red };
        Collider C = wall.GetComponent<Collider>();

        // While the ball rolls nothing changes.
        Shoot(IC, 0.5f);
        // While the ball rolls the trigger is ignored: no BlockingObjects_New is added to the
        // wall.
        IC.BPr.gameObject.SendMessage("OnTriggerStay", C);
        Assert.Null(wall.GetComponent<BlockingObjects_New>());

        ComeToRest(IC, new Vector3(0, 0, 4));
        IC.BPr.gameObject.SendMessage("OnTriggerStay", C);
        Engine.Step();
        // At rest the wall takes the transparent shader and keeps its red RGB with alpha 0.3 from
        // CTrans, giving (1, 0, 0, 0.3).
        Material M = wall.GetComponent<Renderer>().sharedMaterial;
        Assert.Same(BP.STrans, M.shader);
        Assert.Equal(new Color(1, 0, 0, 0.3f), M.color);

        // Leaving the trigger restores the same material's diffuse shader and full red.
        IC.BPr.gameObject.SendMessage("OnTriggerExit", C);
        Assert.Same(BP.Diff, M.shader);
        Assert.Equal(Color.red, M.color);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// The tag defaults to Ball_1, the tag the obstacles react to; the wind part passes "Untagged"
    /// to check that other bodies are skipped.
    /// </summary>
    static Rigidbody Ball(string tag = "Ball_1")
    {
        GameObject b = new GameObject("Ball");
        b.tag = tag;
        b.AddComponent<SphereCollider>();
        return b.AddComponent<Rigidbody>();
    }

    [Fact]
    public void TriggerObstacles_Portal_Booster_Jumper_Wind_ActOnTheBall_WithTheirCooldowns()
    {
        Rigidbody B = Ball();
        Collider C = B.GetComponent<Collider>();
        Portal_Script portal = new GameObject("Portal").AddComponent<Portal_Script>();
        portal.Pos = new GameObject("Exit").transform;
        portal.Pos.position = new Vector3(5, 1, 5);
        Booster booster = new GameObject("Booster").AddComponent<Booster>();
        booster.transform.eulerAngles = new Vector3(0, 90, 0);
        Jumper jumper = new GameObject("Jumper").AddComponent<Jumper>();
        WindForce wind = new GameObject("Wind").AddComponent<WindForce>();
        wind.ForceValue = 50;
        Engine.Step();

        // The portal moves the ball to its exit and leaves the velocity (0, 0, 2) unchanged.
        B.velocity = new Vector3(0, 0, 2);
        portal.gameObject.SendMessage("OnTriggerEnter", C);
        Assert.Equal(new Vector3(5, 1, 5), B.transform.position);
        Assert.Equal(new Vector3(0, 0, 2), B.velocity);

        // The booster faces yaw 90, along +x. The second trigger falls inside its cooldown, so one
        // boost adds 5 to x. After 3.1 s a new boost brings x to 10.
        booster.gameObject.SendMessage("OnTriggerEnter", C);
        booster.gameObject.SendMessage("OnTriggerEnter", C);
        Assert.InRange((B.velocity - new Vector3(5, 0, 2)).magnitude, 0f, 1e-4f);
        Engine.Run(3.1f);
        booster.gameObject.SendMessage("OnTriggerEnter", C);
        Assert.InRange(B.velocity.x, 9.99f, 10.01f);

        // With mass 2 one jump adds 2.5 upward, and a second trigger is ignored; after 1.1 s
        // another jump brings y to 5.
        B.mass = 2;
        jumper.gameObject.SendMessage("OnTriggerEnter", C);
        jumper.gameObject.SendMessage("OnTriggerEnter", C);
        Assert.InRange(B.velocity.y, 2.49f, 2.51f);
        Engine.Run(1.1f);
        jumper.gameObject.SendMessage("OnTriggerEnter", C);
        Assert.InRange(B.velocity.y, 4.99f, 5.01f);

        Rigidbody other = Ball("Untagged");
        // The untagged body stays still, while the tagged ball's x speed rises above its 10.
        wind.gameObject.SendMessage("OnTriggerStay", other.GetComponent<Collider>());
        wind.gameObject.SendMessage("OnTriggerStay", C);
        Assert.Equal(Vector3.zero, other.velocity);
        Assert.True(B.velocity.x > 10.01f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MovingObstacles_PlatformsDoorBridgeAndRotators_FollowTheirCycles()
    {
        MovingPlatforms MP = new GameObject("MovingPlatforms").AddComponent<MovingPlatforms>();
        MP.Platform1 = new GameObject("P1").transform;
        MP.Platform2 = new GameObject("P2").transform;
        MP.X_Left = -2;
        MP.X_Right = 2;
        MP.Speed = 4;
        MP.DelayDefault = 1;
        MP.DelayState = 1;
        Auto_Door door = Engine.Fill(new GameObject("Auto_Door").AddComponent<Auto_Door>());
        door.Pos_Up.localPosition = new Vector3(0, 2, 0);
        RotatingBridge bridge = new GameObject("RotatingBridge").AddComponent<RotatingBridge>();
        bridge.Bridge = new GameObject("Deck").transform;
        bridge.Speed = 180;
        bridge.Delay = 2;
        Rotating_Obstacle RO = new GameObject("Rotating_Obstacle").AddComponent<Rotating_Obstacle>();
        RO.Obj = RO.transform;
        RO.SpeedMin = RO.SpeedMax = 30;
        RO.RotatingAxis = Rotating_Obstacle.Rotating_Axis.Y;
        Rotating_Obstacle RX = new GameObject("Rotating_Obstacle_X").AddComponent<Rotating_Obstacle>();
        RX.Obj = RX.transform;
        RX.SpeedMin = RX.SpeedMax = 100;
        RX.RotatingAxis = Rotating_Obstacle.Rotating_Axis.X;

        // Over 1.6 s the Y rotator turns 30 * 1.6 = 48 degrees and the X rotator turns 100 * 1.6 =
        // 160 degrees, whose up vector has y = cos 160, about -0.94.
        Engine.Run(1.6f);
        // Platforms part opposite ways, the door is back down, the bridge is on its second quarter.
        Assert.Equal(-2, MP.Platform1.localPosition.x, 3);
        Assert.Equal(2, MP.Platform2.localPosition.x, 3);
        Assert.InRange(door.Door.localPosition.y, 0.4f, 0.6f);
        Assert.InRange(bridge.Bridge.localEulerAngles.y, 179.9f, 180.1f);
        Assert.Equal(48, Mathf.Abs(Mathf.DeltaAngle(0, RO.transform.localEulerAngles.y)), 0);
        // 160 degrees round the X axis, past the upright.
        Assert.InRange(RX.transform.up.y, -0.95f, -0.92f);

        // At 2.8 s platform 1 is back at the middle, and at 3.6 s the two platforms have swapped
        // sides.
        Engine.Run(1.2f);
        Assert.Equal(0, MP.Platform1.localPosition.x, 3);
        Engine.Run(0.8f);
        Assert.Equal(2, MP.Platform1.localPosition.x, 3);
        Assert.Equal(-2, MP.Platform2.localPosition.x, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BreakingGlass_ShattersOnlyOnAHardBallHit_DirectionTriggerStaysPut()
    {
        BreakingGlass glass = Engine.Fill(new GameObject("BreakingGlass").AddComponent<BreakingGlass>());
        Direction_Trigger DT = new GameObject("Direction_Trigger").AddComponent<Direction_Trigger>();
        Rigidbody DR = DT.gameObject.AddComponent<Rigidbody>();
        Engine.Step();
        // After one step, Direction_Trigger leaves its rigidbody kinematic with gravity off.
        Assert.True(DR.isKinematic);
        Assert.False(DR.useGravity);

        GameObject ball = Ball().gameObject;
        // A ball hitting at speed 5 and a crate hitting at 9 both leave the glass whole, so the
        // crate is ignored whatever its speed.
        glass.gameObject.SendMessage("OnCollisionEnter", new Collision(ball, new Vector3(0, 0, 5), Vector3.zero));
        glass.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Crate"), new Vector3(0, 0, 9), Vector3.zero));
        Assert.True(glass.WholeGlass.activeSelf);
        Assert.False(glass.ShatteredGlass.activeSelf);

        // A ball hit at 7 shatters the glass, so the ball's threshold lies between 5 and 7.
        glass.gameObject.SendMessage("OnCollisionEnter", new Collision(ball, new Vector3(0, 0, 7), Vector3.zero));
        Assert.False(glass.WholeGlass.activeSelf);
        Assert.True(glass.ShatteredGlass.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
