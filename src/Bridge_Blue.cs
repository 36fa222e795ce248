/*
 * When a PlayerHead hits this trigger, it disables itself and starts the knock coroutine of the
 * T_RexControl found above the head. It then passes YieldMethod a 0.5 callback that tweens the
 * bridge to zero rotation and plays the handle sound.
 */
using UnityEngine;


public class Bridge_Blue : MonoBehaviour {

    public GameObject bridge;
	void Start () 
    {
        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "PlayerHead")
            {
                gameObject.collider2D.enabled = false;

                StartCoroutine(other.transform.GetComponentInParent<T_RexControl>().PlayerKnock());
                App.MgrTool.YieldMethod(0.5f, () =>
                {
                    TweenRotation.Begin(bridge, 0.4f, Quaternion.identity);
                    App.MgrAudio.Play("handle_turn", false, 1f, 1f);
                });
            }
        };
	}
}
