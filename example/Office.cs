/*
 * Builds the office scene in code and keeps static handles to its scripts, so the host and tests
 * can drive and read them. Open registers Build for build index 0, loads it and runs one frame.
 * Build creates each object through Place or Add, which put it in the engine's object list, then
 * wires the scripts to each other and to their texts, images, clips and hinge points. Every build
 * reassigns the static handles, so after a reload they point at the new scene's objects.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The office scene, built in code as the scene's Inspector would wire it. It is build index 0, so
/// that a reload builds it anew with its own values.
/// </summary>
public static class Office
{
    /// <summary>
    /// Build copies these onto each new GameManager, so a value set before Open, or still set at a
    /// reload, decides whether that game plays the intro and its music.
    /// </summary>
    public static bool introActive = true;
    public static bool audioON = true;

    public static GameManager gm;
    public static LevelManager level;
    public static ObjectHandler handler;
    public static ReportManager report;
    public static ChickenController chicken;
    public static PotBotController potBot;
    public static ClickToMove marker;

    /// <summary>The clue names that ReportManager checks, one object each.</summary>
    public static readonly string[] clues = { "Case File", "Boots", "Drawer Chicken", "Red Stain", "Scratch Marks",
        "Letter to Management", "Airvent", "Degree", "Employee Card", "Cookies", "Ice-cream Cone Plushie", "Books",
        "Employee Of The Month", "Mug", "Overturned Bin", "Phone", "Plane Ticket", "Framed Picture",
        "Motivational Poster", "Red Stapler", "Sticky Notes", "Monitor", "Broken Mug", "Floor Lamp", "Door" };

    /// <summary>
    /// Each name prefixes two public ReportManager fields, name + DD and name + Text, which Build
    /// and Dropdown find by reflection; a name lacking either field makes GetField return null and
    /// the call throw.
    /// </summary>
    public static readonly string[] dropdowns = { "eventAdjective", "name", "jobTitle", "personality", "activityNum1",
        "activityNum2", "lifestyleAdjective", "jobTask", "leaveMethod", "recommendation" };

    public static Dropdown Dropdown(string field) => (Dropdown)typeof(ReportManager).GetField(field + "DD").GetValue(report);

    /// <summary>Registers the scene as build index 0 and plays its first frame.</summary>
    public static void Open()
    {
        // The indexer overwrites the builder, so Open can run again for each new game without a
        // duplicate-key exception.
        Engine.builders[0] = Build;
        Engine.Load(0);
        // The frame lets each new script run Start and its first Update before anything reads the
        // scene.
        Engine.Frame();
    }

    static GameObject Place(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new() =>
        Place(name, x, y, z).AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Build()
    {
        Camera camera = Add<Camera>("Main Camera");
        gm = Add<AudioSource>("GameManager").gameObject.AddComponent<GameManager>();
        gm.introActive = introActive;
        gm.audioON = audioON;
        gm.audioManager = new GameObject("AudioManager");
        // One source per track, in the order office, hell, elevator; playing music is listed in
        // this order, e.g. office hell elevator.
        foreach (string music in new[] { "office", "hell", "elevator" })
            gm.audioManager.AddComponent<AudioSource>().clip = Clip(music);
        gm.light = new GameObject("Light");
        gm.titleCanvas = Add<Canvas>("TitleCanvas");
        gm.emailCanvas = Add<Canvas>("EmailCanvas");
        gm.uiCanvas = Add<Canvas>("UICanvas");
        gm.reportCanvas = Add<Canvas>("ReportCanvas");
        gm.creditCanvas = Add<Canvas>("CreditCanvas");
        gm.finalEmailCanvas = Add<Canvas>("FinalEmailCanvas");
        gm.emailButton = new GameObject("EmailButton");
        gm.sendReportButton = new GameObject("SendReportButton");
        // The walls stand 6 units out on +z, +x, -z and -x at height 2; each is handed over both
        // as its MeshRenderer and as its GameObject.
        gm.wall1_mesh = Add<MeshRenderer>("Wall1", 0, 2, 6);
        gm.wall2_mesh = Add<MeshRenderer>("Wall2", 6, 2, 0);
        gm.wall3_mesh = Add<MeshRenderer>("Wall3", 0, 2, -6);
        gm.wall4_mesh = Add<MeshRenderer>("Wall4", -6, 2, 0);
        gm.wall1 = gm.wall1_mesh.gameObject;
        gm.wall2 = gm.wall2_mesh.gameObject;
        gm.wall3 = gm.wall3_mesh.gameObject;
        gm.wall4 = gm.wall4_mesh.gameObject;
        gm.Camera1 = new GameObject("Camera1");
        gm.Camera2 = new GameObject("Camera2");
        gm.camera = camera.transform;
        gm.cameraText = Add<Text>("CameraText");
        gm.cameraDatetime = Add<Text>("CameraDatetime");
        gm.clicksource = Add<AudioSource>("ClickSource");
        gm.clicksource.clip = Clip("click");
        gm.dialUp = Clip("dial-up");
        gm.emailNotification = Clip("email notification");

        NavMeshAgent agent = Add<NavMeshAgent>("PotBot");
        // The Engine frame loop writes the agent's per-second step into this Rigidbody's velocity,
        // which the tests read as the animator's velocity: 3.5 while walking, 0 on arrival.
        agent.gameObject.AddComponent<Rigidbody>().useGravity = false;
        potBot = agent.gameObject.AddComponent<PotBotController>();
        potBot.anim = agent.gameObject.AddComponent<Animator>();

        marker = Add<ClickToMove>("Marker");
        marker.agent = agent;

        chicken = Add<ChickenController>("Chicken", 4, 0.5f, 4);
        chicken.sfx = chicken.gameObject.AddComponent<AudioSource>();
        chicken.cluck = Clip("cluck");
        chicken.chickenTarget = Place("ChickenTarget", 4, 3, -14).transform;
        // The dinner waits out of sight at y = -10 with gravity off; the tests expect it at the
        // chicken's last position, with gravity on, once the chicken is destroyed.
        Rigidbody dinner = Add<Rigidbody>("ChickenDinner", 0, -10, 0);
        dinner.useGravity = false;
        chicken.chickenDinner = dinner.gameObject;

        handler = Add<ObjectHandler>("ObjectHandler");
        gm.objHandler = handler;
        handler.gm = gm;
        handler.ObjectName = Add<Text>("ObjectName");
        handler.ObjectDescription = Add<Text>("ObjectDescription");
        handler.ObjectLine1 = Add<Text>("ObjectLine1");
        handler.ObjectLine2 = Add<Text>("ObjectLine2");
        handler.ObjectLine3 = Add<Text>("ObjectLine3");
        handler.ObjectImage = Add<Image>("ObjectImage");
        handler.ObjectTextBG = Add<Image>("ObjectTextBG");
        // Clicks find the doors by these object names; each hinge point sits half a unit beside
        // its door, e.g. the left door at x = -5 with its hinge at -5.5.
        handler.CupboardLeftDoor = Place("Cupboard_Door", -5, 1, 4);
        handler.CupboardRightDoor = Place("Cupboard_Door_001", -4, 1, 4);
        handler.SideTableDoor = Place("SideTable", 4, 0, 4);
        handler.cupboard_hingeleft = Place("CupboardHingeLeft", -5.5f, 1, 4).transform;
        handler.cupboard_hingeright = Place("CupboardHingeRight", -3.5f, 1, 4).transform;
        handler.sidetable_hinge = Place("SideTableHinge", 4.5f, 0, 4).transform;
        handler.chickControl = chicken;
        handler.chicken = chicken.gameObject;
        handler.chickenspawn = Place("ChickenSpawn", 4, 0.5f, 4).transform;
        handler.agent = agent;
        // The floor has no component; in the tests a click on it sends the agent to (9, 0, 3.2)
        // and collects nothing.
        Place("Floor");

        for (int i = 0; i < clues.Length; i++)
        {
            // Lays the 25 clues on a 5 by 5 grid two units apart: x = i % 5 * 2 - 4 runs from -4
            // to 4, and z = i / 5 * 2 - 3 runs from -3 to 5; Mug, index 13, lands at (2, 0, 1).
            ObjectInfo clue = Add<ObjectInfo>(clues[i], i % 5 * 2 - 4, 0, i / 5 * 2 - 3);
            clue.obj_name = clues[i];
            clue.obj_sprite = new Sprite { name = clues[i] };
        }

        report = Add<ReportManager>("ReportManager");
        report.gm = gm;
        report.objHandler = handler;
        foreach (string field in dropdowns)
        {
            Dropdown dropdown = Add<Dropdown>(field + "DD");
            // The caption Text is also stored as the report's name + Text field, so the text the
            // dropdown shows and the text the report reads are one object.
            dropdown.captionText = Add<Text>(field + "Text");
            typeof(ReportManager).GetField(field + "DD").SetValue(report, dropdown);
            typeof(ReportManager).GetField(field + "Text").SetValue(report, dropdown.captionText);
        }
        report.reportText = Add<Text>("ReportText");
        report.finalEmail = Add<Text>("FinalEmailText");
        report.finalEmail_img = Add<Image>("FinalEmailImage");
        report.finalEmail_good = new Sprite { name = "good letter" };
        report.finalEmail_bad = new Sprite { name = "bad letter" };

        level = Add<LevelManager>("LevelManager");
        level.gm = gm;
        level.clicksource = gm.clicksource;
        level.click = gm.clicksource.clip;
    }
}
