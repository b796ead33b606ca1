using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests stay in this one class, run one at a time, and each
// starts from an empty scene.
public class GameTests
{
    const float frame = 1 / 60f;

    static readonly string[] captions = { "StoryText1", "StoryText2", "InstructionText1", "InstructionText2", "FoundFuseText", "TimeToLeave" };

    public GameTests() => Application.LoadLevel(0);

    static void Run(float seconds)
    {
        for (int i = 0; i < seconds / frame; i++)
            Engine.Frame(frame);
    }

    static UIController Captions()
    {
        var ui = new GameObject().AddComponent<UIController>();
        foreach (var name in captions)
        {
            var caption = new GameObject();
            caption.SetActive(false);
            typeof(UIController).GetField(name).SetValue(ui, caption);
        }
        ui.FoundFuseText.AddComponent<TextMesh>();
        return ui;
    }

    static string Shown(UIController ui) =>
        string.Join(" ", captions.Where(name => ((GameObject)typeof(UIController).GetField(name).GetValue(ui)).activeSelf));

    static Witch Witch()
    {
        new GameObject { tag = "Player" }.transform.position = new Vector3(0, 1.6f, 0);
        var witch = new GameObject { tag = "Witch" };
        witch.transform.position = new Vector3(3, 0, 4);
        witch.AddComponent<AudioSource>();
        return witch.AddComponent<Witch>();
    }

    [Fact]
    public void TriggerPressStartsTheGame()
    {
        var rig = new GameObject();
        var blackCamera = new GameObject();
        blackCamera.SetActive(false);
        var title = new GameObject().AddComponent<TriggerToBegin>();
        (title.cardboard, title.blackCamera) = (rig, blackCamera);
        Run(1);
        Assert.True(rig.activeSelf);
        Assert.False(blackCamera.activeSelf);
        Assert.Equal(0, Application.loadedLevel);

        Cardboard.SDK.Triggered = true;
        Engine.Frame(frame);
        Cardboard.SDK.Triggered = false;
        Assert.False(rig.activeSelf);
        Assert.True(blackCamera.activeSelf);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void IntroCaptionsShowInOrderEachForItsOwnTime()
    {
        var ui = Captions();
        (ui.story1TextTime, ui.story2TextTime, ui.instruction1TextTime, ui.instruction2TextTime) = (1, 2, 3, 4);
        Run(0.5f);
        Assert.Equal("StoryText1", Shown(ui));
        Run(1.5f);
        Assert.Equal("StoryText2", Shown(ui));
        Run(2.5f);
        Assert.Equal("InstructionText1", Shown(ui));
        Run(3.5f);
        Assert.Equal("InstructionText2", Shown(ui));
        Run(3);
        Assert.Equal("", Shown(ui));
    }

    [Fact]
    public void FoundFuseCaptionShowsTheCountForItsTime()
    {
        var ui = Captions();
        Run(21);
        ui.foundFuses = 2;
        ui.foundFuse();
        Run(2.9f);
        Assert.Equal("FoundFuseText", Shown(ui));
        Assert.Equal("Found Fuse (2/2)", ui.FoundFuseText.GetComponent<TextMesh>().text);
        Run(0.2f);
        Assert.Equal("", Shown(ui));
    }

    [Fact]
    public void TimeToLeaveCaptionShowsForItsTime()
    {
        var ui = Captions();
        Run(21);
        ui.timeToLeave();
        Run(2.9f);
        Assert.Equal("TimeToLeave", Shown(ui));
        Run(0.2f);
        Assert.Equal("", Shown(ui));
    }

    [Fact]
    public void WitchTurnsToThePlayerAndFadesIn()
    {
        var witch = Witch();
        var crying = witch.GetComponent<AudioSource>();
        Engine.Frame(0);
        Assert.Equal(0, witch.transform.forward.y);
        Assert.Equal(-0.6, witch.transform.forward.x, 3);
        Assert.Equal(-0.8, witch.transform.forward.z, 3);
        Assert.True(crying.isPlaying);
        Assert.InRange(crying.time, 15, 19);
        Assert.Equal(0, crying.volume);

        Run(1);
        Assert.InRange(crying.volume, 0.1f, 0.89f);
        Run(4);
        float volume = crying.volume;
        Assert.InRange(volume, 0.9f, 0.91f);
        Run(1);
        Assert.Equal(volume, crying.volume);
    }

    [Fact]
    public void FadingOutWitchLeavesTheScene()
    {
        var witch = Witch();
        var crying = witch.GetComponent<AudioSource>();
        Run(5);
        float volume = crying.volume;
        witch.fadingOut = true;
        Engine.Frame(frame);
        Assert.True(crying.volume < volume);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Witch"));
        Run(1);
        Assert.Null(GameObject.FindGameObjectWithTag("Witch"));
    }
}
