using UnityEngine;

/// <summary>
/// Sits on every track segment: passing it plays its key and adds one to the score.
/// </summary>
public class AudioPlay : MonoBehaviour
{
    public AudioClip thisKey;

    void OnTriggerEnter(Collider other)
    {
        GetComponent<AudioSource>().PlayOneShot(thisKey);
        ScoreCount.score++;
    }
}
