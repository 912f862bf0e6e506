/*
 * Drives the title screen: it fades a black overlay away, fades in the prompt text and drops plane
 * models whose number reflects the stored death count. Once that intro is done, releasing the
 * mouse button fades the music and the overlay back in and loads the DayLight scene.
 */
using UnityEngine;
using System.Collections;
using HedgehogTeam.EasyTouch;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class StartScreenEffect : MonoBehaviour
{

    Gesture currentGesture;
    public SpriteRenderer fadeOut;
    /// <summary>
    /// Deaths read from Die Count; PlaneJumpDown uses them up as it spawns planes.
    /// </summary>
    int dieCount = 0;
    int creatCount = 0;
    public GameObject plane;
    bool isReady = false;
    public Text interestTest;
    public Text interestTestEN;
    string interestText = string.Empty;
    public AudioSource startAudio;
    public AudioClip flyClip;


    /// <summary>
    /// These fields are never read.
    /// </summary>
    int startMenuState = 0;
    bool canChangeMenu = true;

    public GameObject startPlane;

    void Start()
    {
        dieCount = PlayerPrefs.GetInt("Die Count", 0);
        StartCoroutine(SceneStart());
    }

    void Update()
    {
        // isReady is cleared first, so a second release cannot start Go again.
        if (isReady && Input.GetMouseButtonUp(0))
        {
            isReady = false;
            StartCoroutine(Go());
        }
    }

    IEnumerator WaitChangeMenu()
    {
        yield return new WaitForSeconds(1f);
        canChangeMenu = true;
    }



    IEnumerator SceneStart()
    {
        // Waits for the full 2-second reveal before the text, planes and input start.
        yield return StartCoroutine(Fade(fadeOut, false, 2f));

        StartCoroutine(FadeText(interestTest, true, 2f));

        StartCoroutine(PlaneJumpDown());
        isReady = true;
    }


    /// <summary>
    /// Alpha ramp on a black sprite; the last value is not set to exactly 0 or 1.
    /// </summary>
    IEnumerator Fade(SpriteRenderer render, bool fadeIn, float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            render.color = new Color(0, 0, 0, (fadeIn ? t : fadeTime - t) / fadeTime);
            yield return 0;
        }

        yield return 0;
    }
    IEnumerator FadeText(Text text, bool fadeIn, float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            text.color = new Color(1, 1, 1, (fadeIn ? t : fadeTime - t) / fadeTime);
            yield return 0;
        }
        yield return 0;
    }


    IEnumerator FadeAudio(AudioSource audio, bool fadeIn, float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            audio.volume = (fadeIn ? t : fadeTime - t) / fadeTime;
            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// Music fades over 1.8 seconds while, after 0.8 seconds, the overlay darkens for 1 second, so
    /// loading begins about when the audio reaches 0.
    /// </summary>
    IEnumerator Go()
    {
        StartCoroutine(FadeAudio(startAudio, false, 1.8f));
        yield return new WaitForSeconds(0.8f);

        yield return StartCoroutine(Fade(fadeOut, true, 1f));

        SceneManager.LoadSceneAsync("DayLight");

        yield return 0;
    }

    /// <summary>
    /// Spawns one plane per call after up to 2 seconds and then calls itself again. Above 100
    /// deaths a plane scaled 4x stands for 100, above 10 a 2x plane stands for 10, then one normal
    /// plane is made per death left: 125 gives one 4x, two 2x and five normal planes.
    /// </summary>
    IEnumerator PlaneJumpDown()
    {
        if (dieCount > 100)
        {
            dieCount -= 100;
            yield return new WaitForSeconds(Random.Range(0f, 2f));

            GameObject deadPlane = Instantiate(plane, transform.position, Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)));
            deadPlane.transform.localScale *= 4f;

            StartCoroutine(PlaneJumpDown());
        }
        else if (dieCount > 10)
        {
            dieCount -= 10;
            yield return new WaitForSeconds(Random.Range(0f, 2f));

            GameObject deadPlane = Instantiate(plane, transform.position, Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)));
            deadPlane.transform.localScale *= 2f;

            StartCoroutine(PlaneJumpDown());
        }
        else if (creatCount < dieCount)
        {
            yield return new WaitForSeconds(Random.Range(0f, 2f));

            Instantiate(plane, transform.position, Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)));
            creatCount++;

            StartCoroutine(PlaneJumpDown());
        }
    }
}
