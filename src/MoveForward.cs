using UnityEngine;

/// <summary>
/// Flies the player forward along z at speed while go is set; both are static so the other
/// scripts can start and stop the flight.
/// </summary>
public class MoveForward : MonoBehaviour
{
    public static float speed = 0;
    public static bool go = false;

    void Update()
    {
        if (go)
        {
            transform.position += new Vector3(0, 0, speed * Time.deltaTime);
        }
    }
}
