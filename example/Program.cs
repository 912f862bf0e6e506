/*
 * Runs the game from standard input. Main builds the start scene and prints its status. Then, for
 * each input line, Do reads a command word and an optional number of seconds, runs frames through
 * Run, and returns the one-line summary from Status. Before each Engine.RunFrame, Run sets the
 * touch state, moves the touch for drags, and fires OnTriggerEnter on each DayLight segment the
 * player has reached. The passed set makes sure each segment fires only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: reads one command a line, feeds touches and crashes, runs frames and prints
// one status line of what the screen shows after each.
public static class Program
{
    /// <summary>
    /// Keyed by instance, so a segment fires once however many frames the player stays past it,
    /// while newly cloned segments count afresh.
    /// </summary>
    static HashSet<AudioPlay> passed = new HashSet<AudioPlay>();

    static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("StartScreen");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
    }

    public static string Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0;
        // A missing or unparsable number leaves seconds at 0. So "wait" alone runs no frames, and
        // "crash" alone fails its range check and falls through to the help text.
        if (words.Length > 1) float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds);
        bool day = Engine.scene == "DayLight";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "hold": Run(seconds, true, false); break;
            case "drag": Run(seconds, true, true); break;
            case "wait": Run(seconds, false, false); break;
            // One held frame (0.02 s at the fixed deltaTime) and then two seconds released, so
            // Input.GetMouseButtonUp reports the release on the first released frame.
            case "tap": Run(0.02f, true, false); Run(2, false, false); break;
            // Accepted only in DayLight for 1 to 3. The cast truncates, so "crash 2.9" hits the
            // second plane. One frame then runs so LifeCount can count the loss.
            case "crash" when day && seconds >= 1 && seconds <= 3: Scenes.planes[(int)seconds - 1].gameObject.SendMessage("OnTriggerEnter", null); Run(0.02f, false, false); break;
            // A button is pressed only if it is active and interactable. A hidden or disabled
            // button ignores the command, but a frame still runs either way.
            case "adv" when day: if (Press(Scenes.score.AdvButton)) Scenes.score.AdvPlay(); Run(0.02f, false, false); break;
            case "die" when day: if (Press(Scenes.score.DieButton)) Scenes.score.Die(); Run(0.02f, false, false); break;
            default: return "commands: hold S, drag S, wait S, tap, crash N, adv, die";
        }
        return Status();
    }

    static bool Press(Image button)
    {
        return button.gameObject.activeSelf && button.GetComponent<Button>().interactable;
    }

    static void Run(float seconds, bool held, bool drag)
    {
        // Frame count is the seconds divided by deltaTime, rounded: 1 s gives 50 frames and 0.7 s
        // gives 35.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Input.held = held;
            // Each dragged frame moves the touch 5 units right, so "drag 1" moves it 250.
            if (drag) Input.mousePosition += new Vector3(5, 0, 0);
            // The host's physics: a segment whose z the player has reached is passed once.
            if (Engine.scene == "DayLight")
            {
                foreach (AudioPlay segment in UnityEngine.Object.FindObjectsOfType<AudioPlay>())
                {
                    // Checked before the frame runs, so a segment fires on the frame after the
                    // player's z reaches it. Only segments in active objects are found.
                    if (segment.transform.position.z <= Scenes.player.transform.position.z && passed.Add(segment))
                        segment.gameObject.SendMessage("OnTriggerEnter", null);
                }
            }
            Engine.RunFrame();
        }
    }

    static string Digits(List<SpriteRenderer> renders)
    {
        // Blank digits are skipped and the list is read backwards, so the last renderer gives the
        // leftmost character. If no digit has a sprite, the result is "-".
        string digits = string.Concat(renders.Where(r => r.sprite != null).Reverse().Select(r => r.sprite.name));
        return digits == "" ? "-" : digits;
    }

    public static string Status()
    {
        if (Engine.scene == "StartScreen")
        {
            // Counts the active clones of the fallen-plane prefab; the prefab itself is kept out
            // of the scene.
            int fallen = UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "fallen plane(Clone)");
            // The text is shown only while its alpha is above 0, with its line breaks joined by "
            // / ".
            string text = Scenes.startText.color.a > 0 ? Scenes.startText.text.Replace("\n", " / ") : "-";
            return "StartScreen | text: " + text + " | fallen planes: " + fallen;
        }
        ScoreCount score = Scenes.score;
        // The tutorial prompts with nonzero alpha, joined with "+" when more than one is visible.
        string prompt = string.Join("+", Scenes.teach.spriteRenders.Where(r => r.color.a > 0).Select(r => r.sprite.name));
        string notes = AudioSource.played.Count == 0 ? "0" : AudioSource.played.Count + " (last " + AudioSource.played.Last().name + ")";
        // Revive is offered only while the Adv button is both active and visible.
        bool revive = score.AdvButton.gameObject.activeSelf && score.AdvButton.color.a > 0;
        return "DayLight | prompt: " + (prompt == "" ? "-" : prompt)
            + " | speed " + MoveForward.speed + " z " + Scenes.player.transform.position.z.ToString("0.0")
            + " | score " + Digits(score.numRenders) + " | hearts " + Scenes.life.hearts.Count(h => h.enabled)
            + " | notes " + notes + " | revive: " + (revive ? "Adv / Die" : "no") + " | best " + Digits(score.numRenders2);
    }
}
