using UnityEngine;

/// <summary>
/// One of the three planes: the first hit marks it dead, shows the wreck in place of the plane and
/// counts the death for the start screen.
/// </summary>
public class TGonPlayer : MonoBehaviour
{
    public bool die = false;

    void OnTriggerEnter(Collider other)
    {
        if (die == false)
        {
            die = true;
            transform.Find("diePT").gameObject.SetActive(true);
            transform.Find("plane 1").gameObject.SetActive(false);
            PlayerPrefs.SetInt("Die Count", PlayerPrefs.GetInt("Die Count", 0) + 1);
        }
    }
}
