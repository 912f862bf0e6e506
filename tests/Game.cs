using System.Reflection;
using UnityEngine;

// A new launch of the game: the static state a fresh process has, and the given saved preferences.
public static class Game
{
    public static void Launch(string scene, int best = 0, int deaths = 0)
    {
        PlayerPrefs.DeleteAll();
        if (best > 0) PlayerPrefs.SetInt("High Score", best);
        if (deaths > 0) PlayerPrefs.SetInt("Die Count", deaths);
        MoveForward.speed = 0;
        MoveForward.go = false;
        LifeCount.dead = false;
        LifeCount.heart = 0;
        typeof(LifeCount).GetField("OnADV", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AudioSource.played.Clear();
        Input.held = false;
        Scenes.Register();
        Engine.LoadScene(scene);
    }
}
