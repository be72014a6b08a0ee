using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game does, played through the scene that the start builds.</summary>
public class GameTests
{
    /// <summary>
    /// These read Office on each use, so after a reload they give the new scene's scripts.
    /// </summary>
    static GameManager gm => Office.gm;
    static ObjectHandler handler => Office.handler;

    static void NewGame(bool intro = true, bool audio = true)
    {
        Office.introActive = intro;
        Office.audioON = audio;
        // Cleared because Engine.Run stops early while quit is set, which a QuitRequest in an
        // earlier test leaves behind.
        Engine.quit = false;
        Engine.log.Clear();
        Office.Open();
        // Cleared after the first frame, so sounds started while opening do not count in later
        // checks.
        Engine.heard.Clear();
    }

    /// <summary>
    /// First throws InvalidOperationException when no object has the name, which fails the test at
    /// the lookup.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static void Click(string name) => Engine.Click(Find(name));
    static AudioSource[] Music => gm.audioManager.GetComponents<AudioSource>();
    /// <summary>
    /// The names of the playing music in component order (office, hell, elevator), separated by
    /// spaces; empty when none plays.
    /// </summary>
    static string Playing => string.Join(" ", Music.Where(s => s.isPlaying).Select(s => s.clip));

    static void Light()
    {
        gm.toggleLight();
        Engine.Frame();
    }

    static void Screen(string name)
    {
        Office.level.changeScreen(name);
        Engine.Frame();
    }

    /// <summary>
    /// The six canvases in a fixed order, kept only when enabled, so a single shown canvas compares
    /// equal to a one-item array.
    /// </summary>
    static Canvas[] Shown => new[] { gm.titleCanvas, gm.emailCanvas, gm.uiCanvas, gm.reportCanvas, gm.creditCanvas, gm.finalEmailCanvas }
        .Where(c => c.enabled).ToArray();

    [Fact]
    public void TitleScreenAtStart()
    {
        NewGame();
        Assert.Equal(new[] { gm.titleCanvas }, Shown);
        Assert.Equal(new Vector3(-20, 0, 0), gm.camera.position);
        Assert.Equal("office", Playing);
        Assert.False(gm.sendReportButton.active);
    }

    [Fact]
    public void IntroDialsUpThenNotifiesTheEmail()
    {
        NewGame();
        // 2.9 s is 145 frames: the dial-up has not started yet, but it plays 10 frames later; the
        // checks bracket the moment rather than pin it.
        Engine.Run(2.9f);
        Assert.False(gm.sfx_audio.isPlaying);
        Engine.Run(0.2f);
        Assert.Equal(gm.dialUp, gm.sfx_audio.clip);
        Assert.True(gm.sfx_audio.isPlaying);
        // About 13.6 s in, the dial-up is at half volume and the email button is still hidden; by
        // about 15.2 s the notification plays at full volume and the button shows.
        Engine.Run(10.5f);
        Assert.Equal(0.5f, gm.sfx_audio.volume, 0.05f);
        Assert.False(gm.emailButton.active);
        Engine.Run(1.6f);
        Assert.Equal(gm.emailNotification, gm.sfx_audio.clip);
        Assert.Equal(1, gm.sfx_audio.volume);
        Assert.True(gm.emailButton.active);
    }

    [Fact]
    public void SkippedIntroShowsTheEmailButtonAtOnce()
    {
        NewGame(intro: false);
        Assert.True(gm.emailButton.active);
        Assert.False(gm.sfx_audio.isPlaying);
    }

    [Theory]
    [InlineData("Title", -20, 0, 0, 0, 0, "office")]
    [InlineData("Email", -40, 0, 0, 0, 0, "office")]
    [InlineData("Camera1", 13, 12, -9.15f, 40, -60, "office hell")]
    [InlineData("Camera2", -13, 12, 9.15f, 40, 120, "office hell")]
    [InlineData("Report", 13, 12, -9.15f, 40, -60, "office hell elevator")]
    [InlineData("FinalEmail", -60, 0, 0, 0, 0, "office")]
    [InlineData("Credits", 20, 0, 0, 0, 0, "elevator")]
    public void EachScreenSetsItsPoseCanvasAndSound(string screen, float x, float y, float z, float pitch, float yaw, string playing)
    {
        NewGame();
        Screen(screen);
        Assert.Equal(new Vector3(x, y, z), gm.camera.position);
        // Quaternion is compared field by field, so the camera must hold exactly what Euler gives
        // for that pitch and yaw.
        Assert.Equal(Quaternion.Euler(pitch, yaw, 0), gm.camera.rotation);
        Canvas canvas = Assert.Single(Shown);
        Assert.Equal(playing, Playing);
        Assert.Contains(gm.clicksource.clip, Engine.heard);
        // Attic is not a screen, so the shown canvas and the camera position stay as they were.
        Screen("Attic");
        Assert.Same(canvas, Assert.Single(Shown));
        Assert.Equal(new Vector3(x, y, z), gm.camera.position);
    }

    [Fact]
    public void CameraOneAndTwoSwapWallsAndModels()
    {
        NewGame();
        Screen("Camera1");
        Assert.Equal(new[] { true, false, false, true }, new[] { gm.wall1_mesh, gm.wall2_mesh, gm.wall3_mesh, gm.wall4_mesh }.Select(w => w.enabled));
        Assert.False(gm.Camera1.active);
        Assert.True(gm.Camera2.active);
        Assert.Equal("Camera 1", gm.cameraText.text);
        Assert.StartsWith("03/09/1992 - ", gm.cameraDatetime.text);
        Screen("Camera2");
        Assert.Equal(new[] { false, true, true, false }, new[] { gm.wall1_mesh, gm.wall2_mesh, gm.wall3_mesh, gm.wall4_mesh }.Select(w => w.enabled));
        Assert.True(gm.Camera1.active);
        Assert.False(gm.Camera2.active);
        Assert.Equal("Camera 2", gm.cameraText.text);
    }

    [Fact]
    public void AudioOffStopsEveryMusic()
    {
        NewGame(audio: false);
        Light();
        // The light goes on first because, with audio on, it adds the elevator music; with audio
        // off no screen plays any music.
        foreach (string screen in new[] { "Title", "Camera1", "Report", "Credits" })
        {
            Screen(screen);
            Assert.Equal("", Playing);
        }
    }

    [Fact]
    public void LightTogglesWithAClickAndElevatorMusic()
    {
        NewGame();
        Screen("Camera2");
        Assert.Equal("office hell", Playing);
        Engine.heard.Clear();
        Light();
        Assert.True(gm.light.active);
        Assert.Contains(gm.clicksource.clip, Engine.heard);
        Assert.Equal("office hell elevator", Playing);
        Light();
        Assert.False(gm.light.active);
        Assert.Equal("office hell", Playing);
    }

    [Fact]
    public void InvestigatingAnObjectRevealsItLineByLine()
    {
        NewGame();
        Light();
        Click("Mug");
        Assert.Equal(Find("Mug").transform.position, handler.agent.destination);
        // At 0.9 s the panel shows the name and image with three blank lines; later lines appear
        // about a second apart, at roughly 1.1, 2.1 and 3.1 s, and by the end the object is
        // recorded as collected.
        Engine.Run(0.9f);
        Assert.Equal("Mug", handler.ObjectName.text);
        Assert.Equal("Mug", handler.ObjectImage.sprite.name);
        Assert.True(handler.ObjectImage.enabled);
        Assert.Equal("Default Base Text!\n \n \n ", handler.ObjectDescription.text);
        Engine.Run(0.2f);
        Assert.Equal("Default Base Text!\n Line 1 Text\n \n ", handler.ObjectDescription.text);
        Engine.Run(1f);
        Assert.Equal("Default Base Text!\n Line 1 Text\n Line 2 Text\n ", handler.ObjectDescription.text);
        Engine.Run(1f);
        Assert.Equal("Default Base Text!\n Line 1 Text\n Line 2 Text\n Line 3 Text", handler.ObjectDescription.text);
        Assert.Equal(new[] { "Mug" }, handler.collectedObjectsName);
    }

    [Fact]
    public void SecondClickKeepsThePanelAndCollectsOnce()
    {
        NewGame();
        Light();
        Click("Mug");
        // 3.2 s lets the reveal finish before the second click on the same object.
        Engine.Run(3.2f);
        Click("Mug");
        Engine.Frame();
        Assert.Equal("Mug", handler.ObjectName.text);
        Assert.Equal("Default Base Text!\n \n \n ", handler.ObjectDescription.text);
        // A repeat click logs this line, restarts the panel from its first step and adds nothing.
        Assert.Contains("Already collected this object", Engine.log);
        Assert.Single(handler.collectedObjects);
        Click("Phone");
        // A click on another object clears the panel in that frame and still collects it, giving
        // two.
        Assert.Equal("", handler.ObjectName.text);
        Assert.Null(handler.ObjectImage.sprite);
        Assert.Equal(2, handler.collectedObjects.Count);
    }

    [Fact]
    public void FloorSendsTheAgentToItsFixedPointAndIsNotCollected()
    {
        NewGame();
        Light();
        Click("Floor");
        Assert.Equal(new Vector3(9, 0, 3.2f), handler.agent.destination);
        Assert.Empty(handler.collectedObjects);
        // Engine.Call logs whatever a script throws under its type name, so no line containing
        // Exception means no script threw.
        Assert.DoesNotContain(Engine.log, line => line.Contains("Exception"));
    }

    [Fact]
    public void CupboardDoorTurnsEachFrame()
    {
        NewGame();
        Light();
        Click("Cupboard_Door");
        // Click has already run one frame, so before is the door after its first turn; each later
        // frame turns it again, while the right door keeps the identity rotation.
        Quaternion before = handler.CupboardLeftDoor.transform.rotation;
        Engine.Frame();
        Quaternion after = handler.CupboardLeftDoor.transform.rotation;
        Engine.Frame();
        Assert.NotEqual(before, after);
        Assert.NotEqual(after, handler.CupboardLeftDoor.transform.rotation);
        Assert.Equal(new Quaternion(0, 0, 0, 1), handler.CupboardRightDoor.transform.rotation);
    }

    [Fact]
    public void ChickenFliesSpinsDiesAndDropsItsDinner()
    {
        NewGame();
        Light();
        // The chicken is moved away first, so finding it about 2 units from the spawn after one
        // second shows that the click started it from the spawn point.
        Office.chicken.transform.position = new Vector3(0, 5, 0);
        Engine.heard.Clear();
        Click("SideTable");
        Vector3 spawn = handler.chickenspawn.position;
        Engine.Run(1f);
        Assert.Equal(2f, (Office.chicken.transform.position - spawn).magnitude, 0.05f);
        Assert.Equal(new[] { Office.chicken.cluck }, Engine.heard);
        Assert.NotEqual(new Quaternion(0, 0, 0, 1), Office.chicken.transform.rotation);
        // 7.4 s after the click the chicken is still there; by 7.6 s it has been destroyed and the
        // dinner sits where it was, with gravity on.
        Engine.Run(6.4f);
        Assert.Contains(Office.chicken.gameObject, Engine.objects);
        Engine.Run(0.2f);
        Assert.DoesNotContain(Office.chicken.gameObject, Engine.objects);
        Assert.Equal(Office.chicken.transform.position, Office.chicken.chickenDinner.transform.position);
        Assert.True(Office.chicken.chickenDinner.GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void FiveDistinctObjectsShowTheSendReportButton()
    {
        NewGame();
        Light();
        // Five clicks but four distinct objects, since Mug repeats, so the button stays hidden;
        // Boots is the fifth distinct one, and after one more frame the button shows and stays.
        foreach (string clue in new[] { "Mug", "Phone", "Books", "Degree", "Mug" }) Click(clue);
        Assert.False(gm.sendReportButton.active);
        Click("Boots");
        Engine.Frame();
        Assert.True(gm.sendReportButton.active);
        Engine.Run(1f);
        Assert.True(gm.sendReportButton.active);
    }

    [Fact]
    public void PicksFillTheReport()
    {
        NewGame();
        Light();
        Click("Degree");
        Click("Plane Ticket");
        Screen("Report");
        // Both picks are set before the frame, so the report builds its captions and text from
        // them in that Update.
        Office.Dropdown("name").value = 2;
        Office.Dropdown("activityNum2").value = 1;
        Engine.Frame();
        // Option 0 is the placeholder and the rest come from collected clues; activityNum1 is left
        // at 0, so its placeholder stays in the text.
        Assert.Equal(new[] { "[NAME]", "Employee #14182610", "Salma “Salma” van Wyk" }, Office.Dropdown("name").options.Select(o => o.text));
        Assert.Equal("Salma “Salma” van Wyk", Office.report.nameText.text);
        Assert.Contains("disappearance of Salma “Salma” van Wyk. ", Office.report.reportText.text);
        Assert.Contains("She enjoyed [ACTIVITY_#1] and travelling to Italy. ", Office.report.reportText.text);
    }

    [Fact]
    public void WithNoClueADropdownKeepsItsPlaceholder()
    {
        NewGame();
        // With no clue collected only the placeholder exists, so index 3 still shows [JOB_TITLE].
        Office.Dropdown("jobTitle").value = 3;
        Engine.Frame();
        Assert.Equal("[JOB_TITLE]", Assert.Single(Office.Dropdown("jobTitle").options).text);
        Assert.Contains(" as an [JOB_TITLE] and", Office.report.reportText.text);
    }

    [Fact]
    public void OneClueUnlocksOptionsInSeveralDropdowns()
    {
        NewGame();
        Light();
        Click("Scratch Marks");
        // One clue adds options to four dropdowns at once, and eventAdjective reaches four
        // options.
        Assert.Equal(4, Office.Dropdown("eventAdjective").options.Count);
        Assert.Equal("Werewolf", Office.Dropdown("jobTitle").options[1].text);
        Assert.Equal("howling at the moon", Office.Dropdown("activityNum1").options[1].text);
        Assert.Equal("werewolf", Office.Dropdown("lifestyleAdjective").options[1].text);
    }

    [Fact]
    public void FinalLetterDependsOnTheEventCaption()
    {
        NewGame();
        Light();
        Click("Red Stain");
        Screen("FinalEmail");
        // Before any pick the letter text is empty and the bad letter shows; event option 1 gives
        // the good letter, and option 2 gives the bad one again.
        Assert.Equal("", Office.report.finalEmail.text);
        Assert.Same(Office.report.finalEmail_bad, Office.report.finalEmail_img.sprite);
        Office.Dropdown("eventAdjective").value = 1;
        Engine.Frame();
        Assert.Same(Office.report.finalEmail_good, Office.report.finalEmail_img.sprite);
        Office.Dropdown("eventAdjective").value = 2;
        Engine.Frame();
        Assert.Same(Office.report.finalEmail_bad, Office.report.finalEmail_img.sprite);
    }

    [Fact]
    public void RestartReloadsTheScenesOwnValues()
    {
        NewGame();
        Light();
        Click("Mug");
        Click("SideTable");
        Screen("Camera1");
        Engine.log.Clear();
        GameManager old = gm;
        // Two frames: the reload happens at the end of the first, and the second runs Start on the
        // new scripts. Afterwards the title shows, nothing is collected, the light is off and no
        // script threw.
        Office.level.restartCurrentScene();
        Engine.Run(2 * Engine.step);
        Assert.NotSame(old, gm);
        Assert.Equal("Title", gm.CurrentScreen);
        Assert.Equal(new[] { gm.titleCanvas }, Shown);
        Assert.Empty(handler.collectedObjects);
        Assert.False(gm.lightActive);
        Assert.DoesNotContain(Engine.log, line => line.Contains("Exception"));
    }

    [Fact]
    public void CompleteEndsOnAFreshTitleAndQuitEndsTheRun()
    {
        NewGame();
        Screen("Credits");
        GameManager old = gm;
        Engine.heard.Clear();
        // The click sounds at once, before any frame; the reload waits for the frame loop, as with
        // restart.
        Office.level.completeGame();
        Assert.Contains(gm.clicksource.clip, Engine.heard);
        Engine.Run(2 * Engine.step);
        Assert.NotSame(old, gm);
        Assert.Equal(new[] { gm.titleCanvas }, Shown);
        Engine.heard.Clear();
        // QuitRequest logs its line and sets the quit flag without a frame.
        Office.level.QuitRequest();
        Assert.Contains(gm.clicksource.clip, Engine.heard);
        Assert.Equal("Quit requested", Engine.log.Last());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ClickInTheDarkMovesTheAgentAndMarkerButCollectsNothing()
    {
        NewGame();
        // Without a Light call the room is dark: the click still moves the agent and the marker to
        // the phone and logs its position, but it collects and shows nothing.
        Click("Phone");
        Vector3 phone = Find("Phone").transform.position;
        Assert.Equal(phone, Office.marker.agent.destination);
        Assert.Equal(phone, Office.marker.transform.position);
        Assert.Contains(phone.ToString(), Engine.log);
        Engine.Frame();
        Assert.Empty(handler.collectedObjects);
        Assert.Equal("", handler.ObjectName.text);
    }

    [Fact]
    public void PotBotAnimatorFollowsItsSpeed()
    {
        NewGame();
        // The agent starts at the origin and walks at the stub's 3.5 units per second, so after
        // one second it is still walking and the animator value equals that speed; by 2.5 s it has
        // reached x = 7 and the value is 0.
        Office.marker.agent.destination = new Vector3(7, 0, 0);
        Engine.Run(1f);
        Assert.Equal(Office.marker.agent.speed, Office.potBot.anim.GetFloat("velocity"), 0.01f);
        Engine.Run(1.5f);
        Assert.Equal(0, Office.potBot.anim.GetFloat("velocity"));
    }
}
