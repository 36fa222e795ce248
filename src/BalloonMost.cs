/*
 * Shows a set of balloons. The first Player to enter the show trigger deactivates that trigger, so
 * the event fires only once, and activates every object in balloons.
 */
using UnityEngine;


public class BalloonMost : MonoBehaviour {

    public GameObject balloonShowTrigger;
    public GameObject[] balloons;

    void Start()
    {
        Collider2DEvent.Get(balloonShowTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player")
            {
                balloonShowTrigger.SetActive(false);
                for (int i = 0; i < balloons.Length; i++)
                {
                    balloons[i].SetActive(true);
                }
            }
        };
    }
}
