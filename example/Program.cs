// The start: does the engine's part for the scripts. It builds the office scene, reads one player
// action a line from standard input, runs it and prints what the player sees and hears.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Read before Open; Build copies these statics at every build, so a restart or a completed game
// keeps the same intro and mute choice.
Office.introActive = !args.Contains("--no-intro");
Office.audioON = !args.Contains("--mute");
Office.Open();
Show("start");
string line;
// Stops at the end of input or once Application.Quit has set Engine.quit, which the quit action
// does.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // Splits into at most two parts, the action word and everything after it, so names with spaces
    // such as Plane Ticket stay whole.
    string[] words = line.Trim().Split(' ', 2);
    string rest = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        // Run plays Math.Round(seconds / 0.02) frames, so wait 1 is 50 frames; a value that is not
        // a number falls through to the unknown-action reply.
        case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            break;
        case "screen":
            Office.level.changeScreen(rest);
            Engine.Frame();
            break;
        case "light":
            Office.gm.toggleLight();
            Engine.Frame();
            break;
        // Names must match exactly; if several objects share a name, the first in scene order is
        // clicked.
        case "click" when Engine.objects.Any(o => o.name == rest):
            Engine.Click(Engine.objects.First(o => o.name == rest));
            break;
        // Needs exactly two words after pick, a listed dropdown and an integer, e.g. pick name 2;
        // the index is not checked against the options here.
        case "pick" when rest.Split(' ') is [string name, string index]
                && Office.dropdowns.Contains(name) && int.TryParse(index, out int value):
            Office.Dropdown(name).value = value;
            Engine.Frame();
            break;
        case "restart":
            Office.level.restartCurrentScene();
            // LoadScene only marks the reload, which happens at the end of the first frame; the
            // second frame runs Start and Update on the new scripts.
            Engine.Run(2 * Engine.step);
            break;
        case "complete":
            Office.level.completeGame();
            Engine.Run(2 * Engine.step);
            break;
        case "quit":
            // No frame runs; the quit flag ends the loop once this action has been shown.
            Office.level.QuitRequest();
            break;
        default:
            Console.WriteLine("unknown action or name: " + line);
            // continue skips Show, so unknown input prints only this reply.
            continue;
    }
    Show(line);
}

// Every T on every object, in scene order, filtered by shown, named by name and joined with
// commas.
static string Names<T>(Func<T, bool> shown, Func<T, string> name) where T : Component =>
    string.Join(", ", Engine.objects.SelectMany(o => o.GetComponents<T>()).Where(shown).Select(name));

static string Angles(UnityEngine.Quaternion r)
{
    // Gives back pitch, yaw and roll in the order Quaternion.Euler takes them: M32 is minus the
    // sine of pitch, M31 over M33 gives yaw and M12 over M22 gives roll, so Euler(40, -60, 0)
    // prints (40, -60, 0).
    System.Numerics.Matrix4x4 m = System.Numerics.Matrix4x4.CreateFromQuaternion(new System.Numerics.Quaternion(r.x, r.y, r.z, r.w));
    double degrees = 180 / Math.PI;
    // Pointing straight up or down, yaw and roll turn about one axis: it is all shown as roll.
    bool upright = Math.Abs(m.M32) > 0.9999f;
    // Adding 0 turns a negative zero into a positive one, so the pitch of an unturned camera
    // prints 0 rather than -0.
    return string.Format(CultureInfo.InvariantCulture, "({0:F0}, {1:F0}, {2:F0})", Math.Asin(Math.Clamp(-m.M32, -1, 1)) * degrees + 0,
        upright ? 0 : Math.Atan2(m.M31, m.M33) * degrees, (upright ? Math.Atan2(-m.M32 * m.M13, m.M11) : Math.Atan2(m.M12, m.M22)) * degrees);
}

// Prints one block of state after each action; heard is cleared once printed, so each block lists
// only the sounds since the one before.
static void Show(string action)
{
    GameManager gm = Office.gm;
    ObjectHandler handler = Office.handler;
    Console.WriteLine($"== {action}");
    Console.WriteLine($"screen {gm.CurrentScreen} | canvas {Names<Canvas>(c => c.enabled, c => c.name)} | camera {gm.camera.position} {Angles(gm.camera.rotation)} | label \"{gm.cameraText.text}\" \"{gm.cameraDatetime.text}\"");
    Console.WriteLine($"light {(gm.light.active ? "on" : "off")} | buttons: {(gm.emailButton.active ? "email " : "")}{(gm.sendReportButton.active ? "send-report" : "")}"
        + $" | playing: {Names<AudioSource>(s => s.isPlaying, s => s.clip + (s.volume < 1 ? $" at {s.volume:F2}" : ""))} | heard: {string.Join(", ", Engine.heard)}");
    Engine.heard.Clear();
    Console.WriteLine($"object: \"{handler.ObjectName.text}\" \"{handler.ObjectDescription.text.Replace("\n", "/")}\" sprite {handler.ObjectImage.sprite}"
        + $" | collected {handler.collectedObjects.Count}: {string.Join(", ", handler.collectedObjects)}");
    Console.WriteLine($"agent -> {Office.marker.agent.destination} | PotBot {Office.potBot.transform.position} velocity {Office.potBot.anim.GetFloat("velocity"):F2}"
        + $" | marker {Office.marker.transform.position}");
    ChickenController chicken = Office.chicken;
    // The chicken counts as gone once its object has left Engine.objects, i.e. after it was
    // destroyed.
    Console.WriteLine($"chicken {(Engine.objects.Contains(chicken.gameObject) ? chicken.transform.position + (chicken.chickenActive ? " flying" : " hidden") : "gone")}"
        + $" | dinner {chicken.chickenDinner.transform.position} gravity {(chicken.chickenDinner.GetComponent<Rigidbody>().useGravity ? "on" : "off")}"
        + $" | doors {Angles(handler.CupboardLeftDoor.transform.rotation)} {Angles(handler.CupboardRightDoor.transform.rotation)}");
    // Dropdown options and the report are printed only on the two screens that show them.
    if (gm.CurrentScreen == "Report" || gm.CurrentScreen == "FinalEmail")
    {
        foreach (string name in Office.dropdowns)
            Console.WriteLine($"pick {name}: " + string.Join(" | ", Office.Dropdown(name).options.Select((o, i) => $"{i} {o.text}")));
        Console.WriteLine("report: " + Office.report.reportText.text.Replace("\n", "/"));
        Console.WriteLine($"letter: {Office.report.finalEmail_img.sprite} \"{Office.report.finalEmail.text}\"");
    }
}
