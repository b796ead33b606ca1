/*
 * These tests check the scripts through the stubbed engine, building a scene with Scenes and
 * stepping frames with Run or Engine.Frame. Each test then reads back object activity, caption
 * names, the level, or the witch's transform and audio. The constructor's LoadLevel(0) resets the
 * level and empties the shared static scene before each test.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: the tests stay in this one class, run one at a time, and each
// starts from an empty scene.
public class GameTests
{
    const float frame = 1 / 60f;

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one.
    /// </summary>
    public GameTests() => Application.LoadLevel(0);

    static void Run(float seconds)
    {
        // The loop runs while i is below the quotient, so a fractional quotient rounds up, unlike
        // Math.Round in the host.
        for (int i = 0; i < seconds / frame; i++)
            Engine.Frame(frame);
    }

    [Fact]
    public void TriggerPressStartsTheGame()
    {
        var title = Scenes.Title();
        Run(1);
        Assert.True(title.cardboard.activeSelf);
        Assert.False(title.blackCamera.activeSelf);
        Assert.Equal(0, Application.loadedLevel);

        Cardboard.SDK.Triggered = true;
        Engine.Frame(frame);
        Cardboard.SDK.Triggered = false;
        Assert.False(title.cardboard.activeSelf);
        Assert.True(title.blackCamera.activeSelf);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void IntroCaptionsShowInOrderEachForItsOwnTime()
    {
        Scenes.Level1(out var ui);
        (ui.story1TextTime, ui.story2TextTime, ui.instruction1TextTime, ui.instruction2TextTime) = (1, 2, 3, 4);
        Run(0.5f);
        Assert.Equal("StoryText1", Scenes.Shown(ui));
        Run(1.5f);
        Assert.Equal("StoryText2", Scenes.Shown(ui));
        Run(2.5f);
        Assert.Equal("InstructionText1", Scenes.Shown(ui));
        Run(3.5f);
        Assert.Equal("InstructionText2", Scenes.Shown(ui));
        Run(3);
        Assert.Equal("", Scenes.Shown(ui));
    }

    [Fact]
    public void FoundFuseCaptionShowsTheCountForItsTime()
    {
        Scenes.Level1(out var ui);
        Run(21);
        ui.foundFuses = 2;
        ui.foundFuse();
        // The checks at 2.9 and 3.1 s bracket a display of about three seconds.
        Run(2.9f);
        Assert.Equal("FoundFuseText \"Found Fuse (2/2)\"", Scenes.Shown(ui));
        Run(0.2f);
        Assert.Equal("", Scenes.Shown(ui));
    }

    [Fact]
    public void TimeToLeaveCaptionShowsForItsTime()
    {
        Scenes.Level1(out var ui);
        Run(21);
        ui.timeToLeave();
        Run(2.9f);
        Assert.Equal("TimeToLeave", Scenes.Shown(ui));
        Run(0.2f);
        Assert.Equal("", Scenes.Shown(ui));
    }

    [Fact]
    public void WitchTurnsToThePlayerAndFadesIn()
    {
        var witch = Scenes.Level1(out _);
        var crying = witch.GetComponent<AudioSource>();
        // A zero-length frame runs Start, and one Update, without advancing time. From (3, 0, 4)
        // to the origin the horizontal offset is (-3, -4), length 5, giving (-0.6, 0, -0.8).
        Engine.Frame(0);
        Assert.Equal(0, witch.transform.forward.y);
        Assert.Equal(-0.6, witch.transform.forward.x, 3);
        Assert.Equal(-0.8, witch.transform.forward.z, 3);
        Assert.True(crying.isPlaying);
        Assert.InRange(crying.time, 15, 19);
        Assert.Equal(0, crying.volume);

        // The volume rises during the first second, settles near 0.9 by five seconds, then stays
        // put.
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
        var witch = Scenes.Level1(out _);
        var crying = witch.GetComponent<AudioSource>();
        Run(5);
        float volume = crying.volume;
        witch.fadingOut = true;
        // One frame lowers the volume while the object remains. Within a second, Destroy has taken
        // it out of the scene.
        Engine.Frame(frame);
        Assert.True(crying.volume < volume);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Witch"));
        Run(1);
        Assert.Null(GameObject.FindGameObjectWithTag("Witch"));
    }
}
