/*
 * Launches scenes with chosen saved preferences and drives them with Program.Do commands, checking
 * when a tap leaves the start screen, how many planes the saved deaths drop, and how the DayLight
 * piano keys are laid out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void OnlyAReleaseAfterTheFadeLoadsDayLight()
    {
        Game.Launch("StartScreen");
        // A tap before the fade finishes leaves the scene unchanged.
        Program.Do("tap");
        Assert.Equal("StartScreen", Engine.scene);
        Program.Do("wait 1");
        Program.Do("tap");
        Assert.Equal("DayLight", Engine.scene);
    }

    /// <summary>
    /// With 12 saved deaths, one plane falls at double scale and two at normal scale; none fall
    /// with zero.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(12, 1, 2)]
    public void SavedDeathsDropPlanes(int deaths, int doubled, int normal)
    {
        Game.Launch("StartScreen", deaths: deaths);
        Program.Do("wait 9");
        Transform[] fallen = Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "fallen plane(Clone)").ToArray();
        Assert.Equal(doubled, fallen.Count(t => t.localScale.x == 2));
        Assert.Equal(normal, fallen.Count(t => t.localScale.x == 1));
        Assert.Equal(doubled + normal, fallen.Length);
    }

    [Fact]
    public void PianoKeysFillSevenGroupsNaturalsThenSharps()
    {
        Game.Launch("DayLight");
        Engine.RunFrame();
        Assert.Equal("A0", MusicPerfabMake.allKey[0, 0].name);
        Assert.Equal("A#0", MusicPerfabMake.allKey[0, 8].name);
        Assert.Equal("B7", MusicPerfabMake.allKey[1, 7].name);
        Assert.Equal("C#1", MusicPerfabMake.allKey[2, 8].name);
        Assert.Equal("G#7", MusicPerfabMake.allKey[6, 13].name);
    }
}
