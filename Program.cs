// The host's part, in place of the engine and the viewer: builds the scenes, runs the frames and
// presses the trigger, a command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Each frame advances the engine by this fixed step. A wait command turns its seconds into a frame
// count, so "wait 1.5" runs Math.Round(1.5 / (1/60)) = 90 frames.
const float frame = 1 / 60f;
var title = Scenes.Title();
// ui and witch stay null until level 1 is built inside Frame. The fuse, leave and fadeout commands
// fall through to the help text until then.
UIController ui = null;
Witch witch = null;
float clock = 0;
// Holds the caption list last printed, so Frame prints only when it changes.
string shown = "";

string line;
while ((line = Console.ReadLine()) != null)
{
    // Removing empty entries lets extra spaces pass. An empty line gives a null first word, which
    // reaches default.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float seconds = 0;
    switch (words.FirstOrDefault())
    {
        // The invariant culture makes "0.5" parse the same under any locale. A missing, extra or
        // unparsable argument falls to the help text.
        case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
            for (int i = 0; i < Math.Round(seconds / frame); i++)
                Frame();
            break;
        case "trigger":
            // The flag is held for exactly one frame and then cleared, so the scripts see a single
            // press.
            Cardboard.SDK.Triggered = true;
            Frame();
            Cardboard.SDK.Triggered = false;
            break;
        case "fuse" when ui != null:
            ui.foundFuses++;
            ui.foundFuse();
            break;
        case "leave" when ui != null:
            ui.timeToLeave();
            break;
        case "fadeout" when ui != null:
            witch.fadingOut = true;
            break;
        default:
            Console.WriteLine("commands: wait SECONDS, trigger, fuse, leave, fadeout");
            // Skips the status line, which is printed only after a known command.
            continue;
    }
    var facing = witch?.transform.forward ?? default;
    // The witch reference outlives its object, so the tag lookup is what tells that the object has
    // left the scene.
    string witchState = witch == null ? "no witch yet"
        : GameObject.FindGameObjectWithTag("Witch") == null ? "witch gone"
        : $"witch volume {witch.GetComponent<AudioSource>().volume:0.00} facing ({facing.x:0.00}, {facing.y:0.00}, {facing.z:0.00})";
    Console.WriteLine($"rig {OnOff(title.cardboard)}, black camera {OnOff(title.blackCamera)}, level {Application.loadedLevel}, {witchState}");
}

string OnOff(GameObject o) => o.activeSelf ? "on" : "off";

void Frame()
{
    Engine.Frame(frame);
    clock += frame;
    // Loading a level clears the scene, so the level 1 objects are built on the first frame after
    // the switch. The null check keeps this to once.
    if (Application.loadedLevel == 1 && ui == null)
        witch = Scenes.Level1(out ui);
    string now = ui == null ? "" : Scenes.Shown(ui);
    if (now != shown)
        Console.WriteLine($"{clock:0.00}s shown: {(now == "" ? "nothing" : now)}");
    shown = now;
}

// The two scenes, as the scripts expect them.
public static class Scenes
{
    /// <summary>
    /// Level1 and Shown look these names up by reflection, so each must name a public GameObject
    /// field of UIController. Shown lists them in this order.
    /// </summary>
    public static readonly string[] Captions = { "StoryText1", "StoryText2", "InstructionText1", "InstructionText2", "FoundFuseText", "TimeToLeave" };

    public static TriggerToBegin Title()
    {
        var title = new GameObject().AddComponent<TriggerToBegin>();
        title.cardboard = new GameObject();
        title.blackCamera = new GameObject();
        title.blackCamera.SetActive(false);
        return title;
    }

    // The player, the captions (hidden at first) and the witch; WitchSpawn is empty and left out.
    public static Witch Level1(out UIController ui)
    {
        // The witch at (3, 0, 4) is 3 and 4 away horizontally from this point.
        new GameObject { tag = "Player" }.transform.position = new Vector3(0, 1.6f, 0);
        ui = new GameObject().AddComponent<UIController>();
        foreach (var name in Captions)
        {
            var caption = new GameObject();
            caption.SetActive(false);
            typeof(UIController).GetField(name).SetValue(ui, caption);
        }
        // Only this caption has a TextMesh, which Shown quotes.
        ui.FoundFuseText.AddComponent<TextMesh>();
        var witch = new GameObject { tag = "Witch" };
        witch.transform.position = new Vector3(3, 0, 4);
        witch.AddComponent<AudioSource>();
        return witch.AddComponent<Witch>();
    }

    /// <summary>
    /// Active captions are joined with spaces, e.g. FoundFuseText "Found Fuse (2/2)". No active
    /// caption gives "", which Frame prints as "nothing".
    /// </summary>
    public static string Shown(UIController ui) => string.Join(" ", Captions
        .Where(name => ((GameObject)typeof(UIController).GetField(name).GetValue(ui)).activeSelf)
        .Select(name => name == "FoundFuseText" ? $"{name} \"{ui.FoundFuseText.GetComponent<TextMesh>().text}\"" : name));
}
