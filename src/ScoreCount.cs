/*
 * Runs the in-run score counter, the one-time ad revive offer and the game-over sequence. Start
 * prepares the TGSDK ad and subscribes AdvFunction to LifeCount.OnADV; when that event fires, the
 * player either gets the Adv and Die buttons or goes straight to Die. While a revive is pending,
 * Update installs ad callbacks that bring the three planes back and restart movement after 3
 * seconds. Every frame, Update also draws the static score as digit sprites. DieAndEnd saves a new
 * high score, counts it up on a second digit row and fades the scene out, using coroutines that
 * step alpha by Time.deltaTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Together;
using UnityEngine.UI;

public class ScoreCount : MonoBehaviour
{
    public LifeCount lifecount;
    /// <summary>
    /// Sprites indexed by digit value, so element 0 must show 0 and element 9 must show 9.
    /// </summary>
    public Sprite[] numberSprite;
    /// <summary>
    /// Digit renderers for the running score, ones digit first; Update clones the last-but-one
    /// entry when it needs another.
    /// </summary>
    public List<SpriteRenderer> numRenders;
    public SpriteRenderer[] fadeDieRenders;

    public SpriteMask[] spriteMask;

    /// <summary>
    /// Digit renderers for the high score row, filled the same way by ShowHighScoreNumber.
    /// </summary>
    public List<SpriteRenderer> numRenders2;

    /// <summary>
    /// Digit count of score as of the previous Update; the digit loop uses it before it is
    /// refreshed.
    /// </summary>
    int scoreLength = 0;
    public Text interestTest;
    string interestText = string.Empty;

    /// <summary>
    /// Seconds the button has been held since the last 0.8-second trigger in Starter.
    /// </summary>
    float holdTime = 0f;
    public Image AdvButton;
    public Image DieButton;
    public bool AdvPlaying = false;
    /// <summary>
    /// Static so other classes can add to it; Start sets it back to 0 each time this component
    /// starts.
    /// </summary>
    internal static int score = 0;

    public GameObject plane1;
    public GameObject plane2;
    public GameObject plane3;

    /// <summary>
    /// True once the revive offer has been used, or when ad preloading failed; in both cases
    /// AdvFunction then ends the run.
    /// </summary>
    public bool havePlayedADV;

    public Text debugText;

    public GameObject Canve;

    public GameObject PauseButton;

    void Start()
    {
        TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        TGSDK.PreloadAd();
        // If preloading fails, the revive offer is marked used, so a later death skips the ad
        // buttons.
        TGSDK.PreloadAdFailedCallback = (error) =>
        {
            havePlayedADV = true;
        };
        LifeCount.OnADV += this.AdvFunction;

        score = 0;
    }

    /// <summary>
    /// Holding the button for more than 0.8 seconds restarts forward motion at speed 90, but only
    /// while the player is alive, no revive is pending and speed is still 0.
    /// </summary>
    void Starter()
    {
        if (Input.GetMouseButton(0) && LifeCount.dead == false && havePlayedADV == false)
        {
            holdTime += Time.deltaTime;
            if (holdTime > 0.8f)
            {
                holdTime = 0;
                if (MoveForward.speed == 0)
                {
                    MoveForward.speed = 90;
                }
            }
        }
    }

    void Update()
    {
        Starter();

        // AdvFunction sets havePlayedADV and clears LifeCount.dead, so this block runs while the
        // revive buttons are up; each of the three callbacks below ends in the same revival.
        if (havePlayedADV == true && LifeCount.dead == false)
        {

            // Revival: disable and fade out both buttons, restore the pause button, then for each
            // plane hide its diePT child, show its plane 1 child and clear TGonPlayer.die before
            // waitToStart resumes speed.
            TGSDK.AdCompleteCallback = (string ret) =>
            {

                AdvButton.GetComponent<Button>().interactable = false;
                DieButton.GetComponent<Button>().interactable = false;

                StartCoroutine(FadeImage(AdvButton, false, 1f));
                StartCoroutine(FadeImage(DieButton, false, 1f));

                AdvPlaying = false;

                PauseButton.SetActive(true);

                debugText.text += "~广告部分播放结束";

                plane1.SetActive(true);
                plane1.transform.Find("diePT").gameObject.SetActive(false);
                plane1.transform.Find("plane 1").gameObject.SetActive(true);
                plane1.GetComponent<TGonPlayer>().die = false;

                plane2.SetActive(true);
                plane2.transform.Find("diePT").gameObject.SetActive(false);
                plane2.transform.Find("plane 1").gameObject.SetActive(true);
                plane2.GetComponent<TGonPlayer>().die = false;

                plane3.SetActive(true);
                plane3.transform.Find("diePT").gameObject.SetActive(false);
                plane3.transform.Find("plane 1").gameObject.SetActive(true);
                plane3.GetComponent<TGonPlayer>().die = false;

                StartCoroutine(waitToStart());
            };

            // Same revival as on completion, for an ad that was closed.
            TGSDK.AdCloseCallback = (string ret) =>
            {

                AdvButton.GetComponent<Button>().interactable = false;
                DieButton.GetComponent<Button>().interactable = false;

                StartCoroutine(FadeImage(AdvButton, false, 1f));
                StartCoroutine(FadeImage(DieButton, false, 1f));


                AdvPlaying = false;

                PauseButton.SetActive(true);

                debugText.text += "~广告完整关闭";

                plane1.SetActive(true);
                plane1.transform.Find("diePT").gameObject.SetActive(false);
                plane1.transform.Find("plane 1").gameObject.SetActive(true);
                plane1.GetComponent<TGonPlayer>().die = false;

                plane2.SetActive(true);
                plane2.transform.Find("diePT").gameObject.SetActive(false);
                plane2.transform.Find("plane 1").gameObject.SetActive(true);
                plane2.GetComponent<TGonPlayer>().die = false;

                plane3.SetActive(true);
                plane3.transform.Find("diePT").gameObject.SetActive(false);
                plane3.transform.Find("plane 1").gameObject.SetActive(true);
                plane3.GetComponent<TGonPlayer>().die = false;


                StartCoroutine(waitToStart());
            };

            // Same revival again, so a failed show still returns the player to the run.
            TGSDK.AdShowFailedCallback = (string error) =>
            {

                AdvButton.GetComponent<Button>().interactable = false;
                DieButton.GetComponent<Button>().interactable = false;

                StartCoroutine(FadeImage(AdvButton, false, 1f));
                StartCoroutine(FadeImage(DieButton, false, 1f));

                AdvPlaying = false;

                PauseButton.SetActive(true);

                debugText.text += "~广告完整关闭";

                plane1.SetActive(true);
                plane1.transform.Find("diePT").gameObject.SetActive(false);
                plane1.transform.Find("plane 1").gameObject.SetActive(true);
                plane1.GetComponent<TGonPlayer>().die = false;

                plane2.SetActive(true);
                plane2.transform.Find("diePT").gameObject.SetActive(false);
                plane2.transform.Find("plane 1").gameObject.SetActive(true);
                plane2.GetComponent<TGonPlayer>().die = false;

                plane3.SetActive(true);
                plane3.transform.Find("diePT").gameObject.SetActive(false);
                plane3.transform.Find("plane 1").gameObject.SetActive(true);
                plane3.GetComponent<TGonPlayer>().die = false;

                StartCoroutine(waitToStart());
            };

        }
            // Writes digits ones-first: for score 407 with scoreLength 3, 407 % 10 = 7 goes to
            // numRenders[0], (407 - 7) / 10 = 40 gives 0 for [1], and then 4 goes to [2].
            int _fakeScore = score;
            for (int i = 0; i < scoreLength; i++)
            {
                int _fakeNumber = _fakeScore % 10;
                _fakeScore = (_fakeScore - _fakeNumber) / 10;
                numRenders[i].sprite = numberSprite[_fakeNumber];

            }
            // The length is refreshed after drawing, so a new digit is drawn one frame after the
            // renderer for it is created.
            scoreLength = score.ToString().Length;
            if (numRenders.Count < scoreLength)
            {
                // A new renderer copies the current highest one and sits 0.5 units further left
                // under the same parent.
                GameObject _g = Instantiate(numRenders[scoreLength - 2].gameObject, numRenders[scoreLength - 2].gameObject.transform.parent);
                _g.transform.localPosition = _g.transform.localPosition - new Vector3(0.5f, 0, 0);
                numRenders.Add(_g.GetComponent<SpriteRenderer>());

            }

            StartCoroutine(Move());
    }
    /// <summary>
    /// Saves score as the high score half a second later; ShowHighScoreNumber waits 1 second before
    /// reading it, so it shows the new value.
    /// </summary>
    IEnumerator SetScore()
    {

        yield return new WaitForSeconds(0.5f);

        PlayerPrefs.SetInt("High Score", score);
    }


    /// <summary>
    /// Handler for LifeCount.OnADV. Without a network connection, or once the offer is used, the
    /// run ends at once; otherwise it marks the offer used, clears LifeCount.dead and fades the two
    /// buttons in over 0.6 seconds.
    /// </summary>
    public void AdvFunction()
    {
        PauseButton.SetActive(false);

        if (havePlayedADV == true || Application.internetReachability == NetworkReachability.NotReachable)
        {
            Die();
            lifecount.diediedie = true;

        }
        else
        {
            havePlayedADV = true;
            LifeCount.dead = false;
            AdvButton.gameObject.SetActive(true);
            DieButton.gameObject.SetActive(true);

            StartCoroutine(FadeImage(AdvButton, true, 0.6f));
            StartCoroutine(FadeImage(DieButton, true, 0.6f));

        }
    }

    /// <summary>
    /// Gives the revived player 3 seconds before speed is set back to 90.
    /// </summary>
    IEnumerator waitToStart()
    {
        yield return new WaitForSeconds(3f);
        MoveForward.speed = 90;
    }

    /// <summary>
    /// Shows the ad only if TGSDK reports one ready for the scene; the offer is marked used in
    /// either case.
    /// </summary>
    public void AdvPlay()
    {
        if (TGSDK.CouldShowAd("YOUR_TGSDK_SCENE_ID"))
        {
            DieButton.GetComponent<Button>().interactable = false;

            AdvPlaying = true;
            debugText.text += "~成功认证";
            TGSDK.ShowAd("YOUR_TGSDK_SCENE_ID");

        }
        debugText.text += "~认证结束";

        havePlayedADV = true;

    }

    /// <summary>
    /// Ends the run after a declined or unavailable revive: hides the buttons, resets
    /// LifeCount.passCount, starts LifeCount's game-over animation, then runs DieAndEnd.
    /// </summary>
    public void Die()
    {
        Canve.SetActive(false);
        LifeCount.passCount = 0;
        // These fades run on this component, so they keep going after the buttons are deactivated
        // below.
        StartCoroutine(FadeImage(AdvButton, false, 1f));
        StartCoroutine(FadeImage(DieButton, false, 1f));
        AdvButton.gameObject.SetActive(false);
        DieButton.gameObject.SetActive(false);

        lifecount.GameOverFade();
        lifecount.GetComponent<Animator>().enabled = true;

        DieAndEnd();
    }


    /// <summary>
    /// Stops forward motion, saves a beaten high score, shows the high score row, and fades the
    /// masks over 8 seconds and the die and score renderers over 3 seconds.
    /// </summary>
    public void DieAndEnd()
    {
        Canve.SetActive(false);
        MoveForward.go = false;
        if (PlayerPrefs.GetInt("High Score", 0) < score)
        {
            StartCoroutine(SetScore());
        }
        StartCoroutine(ShowHighScoreNumber());
        // Unsubscribed so that a later OnADV no longer reaches this component.
        LifeCount.OnADV -= this.AdvFunction;

        Debug.Log(score);

        for (int i = 0; i < spriteMask.Length; i++)
        {
            StartCoroutine(MaskFade(spriteMask[i], true, 8f));
        }


        for (int i = 0; i < fadeDieRenders.Length; i++)
        {
            StartCoroutine(Fade(fadeDieRenders[i], true, 3f));
        }
        for (int i = 0; i < numRenders.Count; i++)
        {
            StartCoroutine(Fade(numRenders[i], true, 3f));
        }

    }
    /// <summary>
    /// Counts from 0 up to the stored high score and redraws the second row at each step; the loop
    /// has no yield, so all steps run in the same frame and the row ends on the high score.
    /// </summary>
    IEnumerator ShowHighScoreNumber()
    {
        yield return new WaitForSeconds(1f);
        int scoreLength2 = 0;
        for (int fakeScore = 0; fakeScore <= PlayerPrefs.GetInt("High Score", 0); fakeScore++)
        {
            scoreLength2 = fakeScore.ToString().Length;
            if (numRenders2.Count < scoreLength2)
            {
                GameObject _g = Instantiate(numRenders2[scoreLength2 - 2].gameObject, numRenders2[scoreLength2 - 2].gameObject.transform.parent);
                _g.transform.localPosition = _g.transform.localPosition - new Vector3(0.5f, 0, 0);
                numRenders2.Add(_g.GetComponent<SpriteRenderer>());
                // Each added digit also moves the whole row 0.333 units right.
                _g.transform.parent.position += new Vector3(0.333f, 0, 0);
            }
            int _fakeScore = fakeScore;
            for (int i = 0; i < scoreLength2; i++)
            {
                int _fakeNumber = _fakeScore % 10;
                _fakeScore = (_fakeScore - _fakeNumber) / 10;
                numRenders2[i].sprite = numberSprite[_fakeNumber];

            }
            StartCoroutine(Move());


        }

        for (int i = 0; i < numRenders2.Count; i++)
        {
            StartCoroutine(Fade(numRenders2[i], true, 3f));
        }

        yield return 0;
    }
    /// <summary>
    /// Slides this object right by 0.005 per frame until x reaches (scoreLength - 1) / 3; with 4
    /// digits the target is 1.
    /// </summary>
    IEnumerator Move()
    {
        while (transform.position.x < (scoreLength - 1) / 3f)
        {
            transform.position += new Vector3(0.005f, 0, 0);
            yield return 0;
        }
    }

    /// <summary>
    /// Ramps a white Image's alpha linearly: with fadeTime 1 and t 0.25, alpha is 0.25 when fading
    /// in and 0.75 when fading out.
    /// </summary>
    IEnumerator FadeImage(Image render, bool fadeIn, float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            render.color = new Color(1, 1, 1, (fadeIn ? t : fadeTime - t) / fadeTime);
            yield return 0;
        }

        // The last loop step can overshoot fadeTime, so the end alpha is set exactly here.
        render.color = new Color(1, 1, 1, (fadeIn ? 1 : 0));
        yield return 0;
    }

    /// <summary>
    /// Same ramp as FadeImage, for a SpriteRenderer tinted black.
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

        render.color = new Color(0, 0, 0, (fadeIn ? 1 : 0));
        yield return 0;
    }
    IEnumerator FadeText(Text render, bool fadeIn, float fadeTime)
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
    /// <summary>
    /// Ramps the mask's alphaCutoff toward 1 when fadeIn is true, with no exact value set at the
    /// end.
    /// </summary>
    IEnumerator MaskFade(SpriteMask mask, bool fadeIn, float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            mask.alphaCutoff = ((fadeIn ? t : fadeTime - t) / fadeTime);
            yield return 0;
        }
        yield return 0;
    }

    IEnumerator Breath()
    {
        yield return 0;


    }
}
