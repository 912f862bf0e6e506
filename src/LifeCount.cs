using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one heart per plane still flying; on the frame the last plane falls the run stops and
/// OnADV offers the revive, unless the run has already ended (diediedie).
/// </summary>
public class LifeCount : MonoBehaviour
{
    public static int heart = 0;
    public static bool dead = false;
    public static int passCount = 0;
    public static event System.Action OnADV;

    public bool diediedie = false;

    public TGonPlayer[] players;
    public SpriteRenderer[] hearts;

    void Update()
    {
        int flying = 0;
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].die == false)
            {
                flying++;
            }
        }
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].enabled = i < flying;
        }
        if (flying == 0 && heart > 0 && diediedie == false)
        {
            dead = true;
            MoveForward.speed = 0;
            if (OnADV != null)
            {
                OnADV();
            }
        }
        heart = flying;
    }

    public void GameOverFade()
    {
        StartCoroutine(FadeHearts(1f));
    }

    IEnumerator FadeHearts(float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            t += Time.deltaTime;
            for (int i = 0; i < hearts.Length; i++)
            {
                hearts[i].color = new Color(1, 1, 1, (fadeTime - t) / fadeTime);
            }
            yield return 0;
        }
    }
}
