/*
 * Starts DayLight through Game.Launch with a given best score. Each test drives the game only
 * through Program.Do commands and checks the returned status line, the scene handles in Scenes,
 * the static flight state and PlayerPrefs. Frame counts come from the fixed 0.02 s deltaTime, so
 * the durations and distances asserted here are exact up to float rounding.
 */
using System.Linq;
using System.Reflection;
using Together;
using UnityEngine;
using Xunit;

public class DayLightTests
{
    /// <summary>
    /// Crashes the three planes in order and returns the status after the last crash.
    /// </summary>
    static string CrashAll()
    {
        Program.Do("crash 1");
        Program.Do("crash 2");
        return Program.Do("crash 3");
    }

    [Fact]
    public void TutorialShowsItsPromptsInOrderThenGoes()
    {
        Game.Launch("DayLight", best: 15);
        Assert.Contains("prompt: hold |", Program.Do("wait 1"));
        Assert.Contains("prompt: drag hand |", Program.Do("hold 1"));
        Assert.Contains("prompt: let go |", Program.Do("drag 3"));
        // Speed is already 90, yet z is still 0.0: the flight has not moved.
        Assert.Contains("prompt: hold to go | speed 90 z 0.0 |", Program.Do("wait 1"));
        Assert.Equal(1, PlayerPrefs.GetInt("teached", 0));
        Assert.Contains("prompt: - |", Program.Do("hold 1"));
        Assert.True(MoveForward.go);
    }

    [Fact]
    public void ABestOf16SkipsTheTutorial()
    {
        Game.Launch("DayLight", best: 16);
        Assert.Contains("prompt: - |", Program.Do("wait 1"));
        Assert.True(MoveForward.go);
    }

    [Fact]
    public void AHoldOver08SecondsTakesOff()
    {
        Game.Launch("DayLight", best: 16);
        // 0.7 s is 35 frames, which is not enough to take off; the next second of holding is.
        Assert.Contains("speed 0 z 0.0 |", Program.Do("hold 0.7"));
        Program.Do("hold 1");
        float z = Scenes.player.transform.position.z;
        Assert.Contains("speed 90 ", Program.Do("wait 1"));
        // One second is 50 frames of 90 × 0.02, a z gain of 90; the range allows for float
        // rounding.
        Assert.InRange(Scenes.player.transform.position.z - z, 89.9f, 90.1f);
    }

    [Fact]
    public void TrackIsLaidTenApartAheadWithKeysAndTurnsAndStopsWithNoHearts()
    {
        Game.Launch("DayLight", best: 100);
        Program.Do("hold 1");
        Program.Do("wait 20");
        AudioPlay[] segments = Object.FindObjectsOfType<AudioPlay>().OrderBy(s => s.transform.position.z).ToArray();
        // The segment at index i sits at z 100 + 10i, so the track starts at 100 and has no gaps
        // or repeats.
        Assert.Equal(segments.Select((s, i) => 100f + 10 * i), segments.Select(s => s.transform.position.z));
        Assert.True(segments.Last().transform.position.z >= Scenes.player.transform.position.z + 90);
        Assert.All(segments, s => Assert.Contains(s.gameObject.name, new[] { "segment(Clone)", "obstacle 2(Clone)", "obstacle 3(Clone)" }));
        LightMareState[] obstacles = segments.Select(s => s.GetComponent<LightMareState>()).Where(o => o != null).ToArray();
        Assert.All(obstacles, o => Assert.Equal(o.transform, o.roter.transform.parent));
        Assert.Contains(obstacles, o => o.roter.transform.rotation.eulerAngles.z != 0);
        // Only obstacles get a key other than the prefab's "default key".
        Assert.All(segments, s => Assert.Equal(s.GetComponent<LightMareState>() == null, s.thisKey.name == "default key"));

        CrashAll();
        int count = Object.FindObjectsOfType<AudioPlay>().Length;
        // Speed is forced back up after the last heart is lost, so that an unchanged count shows
        // that no more track is laid.
        MoveForward.speed = 90;
        Program.Do("wait 2");
        Assert.Equal(count, Object.FindObjectsOfType<AudioPlay>().Length);
    }

    [Fact]
    public void EachSegmentPassedPlaysItsKeyAndScoresOne()
    {
        Game.Launch("DayLight", best: 16);
        Program.Do("hold 1");
        string status = Program.Do("wait 3");
        AudioPlay[] passed = Object.FindObjectsOfType<AudioPlay>()
            .Where(s => s.transform.position.z <= Scenes.player.transform.position.z).OrderBy(s => s.transform.position.z).ToArray();
        // Each passed segment played its key once, in the order of z.
        Assert.Equal(passed.Select(s => s.thisKey), AudioSource.played);
        Assert.InRange(passed.Length, 10, 99);
        // Each pass scores exactly one, so the score equals the number of passed segments.
        Assert.Contains("score " + passed.Length + " |", status);
    }

    [Fact]
    public void CrashedPlanesLoseHeartsAndTheLastStopsTheRun()
    {
        Game.Launch("DayLight", best: 16);
        Program.Do("hold 1");
        Assert.Contains("hearts 2 |", Program.Do("crash 1"));
        // A second crash of the same plane changes nothing, and the death count below stays at 1.
        Assert.Contains("hearts 2 |", Program.Do("crash 1"));
        Assert.True(Scenes.planes[0].transform.Find("diePT").gameObject.activeSelf);
        Assert.False(Scenes.planes[0].transform.Find("plane 1").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Die Count", 0));
        Assert.Contains("hearts 1 |", Program.Do("crash 2"));
        string status = Program.Do("crash 3");
        Assert.Contains("speed 0 ", status);
        Assert.Contains("hearts 0 |", status);
        Assert.Contains("revive: Adv / Die |", status);
    }

    [Fact]
    public void TheAdRevivesOnceAndTheNextLossSavesTheHigherScore()
    {
        Game.Launch("DayLight", best: 16);
        Program.Do("hold 1");
        Program.Do("wait 2");
        CrashAll();
        Assert.Contains("revive: Adv / Die |", Program.Do("wait 1"));
        Assert.Contains("hearts 3 |", Program.Do("adv"));
        Assert.All(Scenes.planes, p => Assert.False(p.transform.Find("diePT").gameObject.activeSelf));
        // After a revive the flight waits about three seconds before speed returns.
        Assert.Contains("speed 0 ", Program.Do("wait 2.9"));
        Assert.Contains("speed 90 ", Program.Do("wait 0.2"));
        Program.Do("wait 1");
        Assert.Contains("revive: no |", CrashAll());
        Assert.False(MoveForward.go);
        Assert.False(Scenes.score.Canve.activeSelf);
        // Each note played matches one point scored, so the count of notes is the score to be
        // saved.
        int score = AudioSource.played.Count;
        Assert.EndsWith("best " + score, Program.Do("wait 2"));
        Assert.Equal(score, PlayerPrefs.GetInt("High Score", 0));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WithoutAnAdTheLastCrashEndsTheRunAtOnce(bool offline)
    {
        Game.Launch("DayLight", best: 16);
        Program.Do("hold 1");
        // Two ways to have no ad: going offline, or a preload reporting failure through its
        // callback.
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        else TGSDK.PreloadAdFailedCallback("no ad");
        Assert.Contains("revive: no |", CrashAll());
        Assert.False(MoveForward.go);
        Assert.False(Scenes.score.Canve.activeSelf);
    }

    [Fact]
    public void DieEndsTheRunEvenAfterAdvFoundNoAdAndKeepsAHigherSavedBest()
    {
        Game.Launch("DayLight", best: 100);
        Program.Do("hold 1");
        CrashAll();
        // Clears the readiness flag in the TGSDK class so that adv finds no ad and the revive
        // stays on offer.
        typeof(TGSDK).GetField("adReady", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Assert.Contains("revive: Adv / Die |", Program.Do("adv"));
        Program.Do("die");
        Assert.False(MoveForward.go);
        Assert.False(Scenes.score.Canve.activeSelf);
        string status = Program.Do("wait 2");
        Assert.Contains("revive: no |", status);
        // The run's lower score does not replace the saved best of 100.
        Assert.EndsWith("best 100", status);
        Assert.Equal(100, PlayerPrefs.GetInt("High Score", 0));
    }
}
