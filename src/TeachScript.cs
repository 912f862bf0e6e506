/*
 * Runs a first-play tutorial and then lets the level start by setting MoveForward.go. Players with
 * a stored high score below 16 go through four prompts in order: press, drag, release and press
 * again. Each prompt fades a sprite in, waits for enough frames of the matching input and then
 * fades the sprite out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeachScript : MonoBehaviour {

    public int teachPause;

    public SpriteRenderer[] spriteRenders;

    /// <summary>
    /// Frame threshold for each prompt and, divided by 30, the prompt fade time: 3 gives 0.1
    /// seconds.
    /// </summary>
    public float teachPauseState = 3;

    /// <summary>
    /// While true, a button release in FixedUpdate does not start the game; nothing in this class
    /// clears it.
    /// </summary>
    public static bool checkAPPStart = true;

    // Use this for initialization
    void Start () {

        if(PlayerPrefs.GetInt("High Score",0) < 16)
        {
            StartCoroutine(TeachAll());
        }
        else
        {
            MoveForward.go = true;
        }

    }

    void FixedUpdate()
    {

        if (Input.GetMouseButtonUp(0) && checkAPPStart == false)
        {
            MoveForward.go = true;
        }


    }

    IEnumerator TeachAll () {

        yield return StartCoroutine(Teach_TouchIn());
        yield return StartCoroutine(Teach_TouchRot());
        yield return StartCoroutine(Teach_TouchOut());

            // The tutorial is stored as done before the last prompt is shown.
            PlayerPrefs.SetInt("teached", 1);
            yield return StartCoroutine(Teach_TouchIn_ToGo());

            MoveForward.go = true;

        yield return 0;
    }

    IEnumerator Teach_TouchIn()
    {
        Debug.Log("Teach_TouchIn");

        yield return StartCoroutine(Fade(spriteRenders[0], true, teachPauseState / 30f));

        // Counts held frames without resetting, so with teachPauseState 3 any four held frames
        // pass, not necessarily in a row.
        int count = 0;
        while (true)
        {
            if (Input.GetMouseButton(0))
            {
                count++;
            }
            if (count > teachPauseState)
            {
                break;
            }

            yield return 0;
        }
        yield return StartCoroutine(Fade(spriteRenders[0], false, teachPauseState / 30f));

    }

    IEnumerator Teach_TouchIn_ToGo()
    {
        Debug.Log("Teach_TouchIn_ToGo");

        yield return StartCoroutine(Fade(spriteRenders[3], true, teachPauseState / 30f));

        int count = 0;
        while (true)
        {
            if (Input.GetMouseButton(0))
            {
                count++;
            }
            if (count > teachPauseState)
            {
                break;
            }

            yield return 0;
        }
        yield return StartCoroutine(Fade(spriteRenders[3], false, teachPauseState / 30f));
        
    }

    IEnumerator Teach_TouchRot()
    {
        Debug.Log("Teach_TouchRot");

        yield return StartCoroutine(Fade(spriteRenders[4], true, 0.8f));
        yield return StartCoroutine(Fade(spriteRenders[1], true, 0.8f));

        float lastX = 0;

        int count = 0;
        while (true)
        {
            if (Input.GetMouseButton(0))
            {
                // Only frames where the pointer moved horizontally since the previous frame count;
                // lastX is updated every frame, held or not.
                if (Input.mousePosition.x != lastX)
                {
                    count++;
                }
            }
            if (count > teachPauseState)
            {
                break;
            }

            lastX = Input.mousePosition.x;

            yield return 0;
        }
        yield return StartCoroutine(Fade(spriteRenders[4], false, 1f));
        yield return StartCoroutine(Fade(spriteRenders[1], false, 0.8f));

    }

    IEnumerator Teach_TouchOut()
    {
        Debug.Log("Teach_TouchOut");

        yield return StartCoroutine(Fade(spriteRenders[2], true, teachPauseState / 30f));

        int count = 0;
        while (true)
        {
            // Counts frames with the button up.
            if (!Input.GetMouseButton(0))
            {
                count++;
            }
            if (count > teachPauseState)
            {
                break;
            }

            yield return 0;
        }
        yield return StartCoroutine(Fade(spriteRenders[2], false, teachPauseState / 30f));


    }



    /// <summary>
    /// White alpha ramp; no exact value is set at the end.
    /// </summary>
    IEnumerator Fade(SpriteRenderer render, bool fadeIn, float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            render.color = new Color(1, 1, 1, (fadeIn ? t : fadeTime - t) / fadeTime);
            yield return 0;
        }

        yield return 0;
    }

}
