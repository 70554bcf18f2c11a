/*
 * Loads the plug-in once in the static constructor, then builds a Level per test, plays it and
 * inspects the leaderboard, speaker, activator, battle theme and hats it leaves behind. Plug-in
 * fields and Harmony patches are static, so a test that depends on a flag sets it itself. Explicit
 * dates keep the seasonal checks independent of today.
 */
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using ShesDefrosting;
using Xunit;

// One class, so that the tests sharing the plug-in's process-wide patches never run in parallel.
public class PluginTests
{
    static PluginTests() => Level.LoadPlugin();

    private static Level Play(string levelName, string date = "2026-11-20")
    {
        Level level = new Level(levelName, DateTime.Parse(date));
        level.Play();
        return level;
    }

    [Fact]
    public void StartLoadsBundleClipsAndPatches()
    {
        Assert.Equal(10f, Plugin.introAudio.length, 2);
        Assert.Equal(20f, Plugin.loopAudio.length, 2);
        // Counts every method Harmony has patched in the process, so any further patch changes
        // this number.
        Assert.Equal(3, Harmony.GetAllPatchedMethods().Count());
        Assert.Null(Plugin.LoadBundle("ShesDefrosting.missing.bundle"));
    }

    [Theory]
    [InlineData("Level 4-2", false)]
    [InlineData("Level 1-1", true)]
    public void ScoreIsSentForEveryLevelBut4_2(string levelName, bool sent)
    {
        Assert.Equal(sent, Play(levelName).leaderboard.sent.Contains(levelName));
    }

    [Fact]
    public void BossLevelPlaysIntroThenLoop()
    {
        Level level = Play("Level 4-2");
        Assert.Same(Plugin.introAudio, level.speaker.clip);
        Assert.False(level.speaker.loop);
        // With the 10-second intro clip the expected delay is 9.5.
        Assert.Equal(Plugin.introAudio.length - 0.5f, level.activator.delay);
        Assert.Same(Plugin.loopAudio, level.battleTheme.clip);
    }

    [Fact]
    public void OtherLevelKeepsItsMusicAndResetsBossFlag()
    {
        // Set beforehand so the test shows that playing another level clears it.
        Plugin.isSisyphusLevel = true;
        Level level = Play("Level 1-1");
        Assert.False(Plugin.isSisyphusLevel);
        Assert.True(level.speaker.loop);
        Assert.Equal(3f, level.activator.delay);
    }

    [Fact]
    public void BossLevelWithoutArenaLogsAndChangesNothing()
    {
        Level level = new Level("Level 4-2", DateTime.Now);
        // Renames the object four parents above the speaker, so the lookup by root name fails.
        level.speaker.transform.parent.parent.parent.parent.gameObject.name = "elsewhere";
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Captured because the stub loggers print to the console; the writer is restored before
        // the asserts run.
        Console.SetOut(log);
        level.Play();
        Console.SetOut(console);
        Assert.Contains("Couldn't find root gameobject", log.ToString());
        Assert.True(level.speaker.loop);
        Assert.Equal(3f, level.activator.delay);
    }

    [Theory]
    [InlineData("2026-11-20", true)]
    [InlineData("2027-01-06", true)]
    [InlineData("2027-01-07", false)]
    [InlineData("2026-12-15", false)]
    public void ChristmasHatGoesOnTheBossInSeason(string date, bool on)
    {
        // 2027-01-06 is still in season and 2027-01-07 is not, while 2026-12-15 is out.
        Assert.Equal(on, Play("Level 4-2", date).hats.christmas.activeSelf);
    }

    [Fact]
    public void HatOffTheBossStaysOff()
    {
        Level level = new Level("Level 4-2", new DateTime(2026, 11, 20));
        // Detached from its parent, the hats object is off the boss, so even an in-season date
        // must leave the hat off.
        level.hats.transform.parent = null;
        level.Play();
        Assert.False(level.hats.christmas.activeSelf);
    }
}
