/*
 * Two hanging lifts, small and big, each with its own Down/Up state and trigger pair. The right
 * trigger raises a lift from Down, and the left trigger lowers it from Up. Each move plays that
 * lift's bridge and rope tweens, plus the point tween for the big lift, in the matching direction.
 * It then starts a looping machine sound, parents the player to the moving bridge and runs
 * PlayerState for 3 seconds on the small lift or 5 on the big one. Both states start at Down,
 * their first enum member.
 */
using UnityEngine;
using System.Collections;

public class Bridge_Hang : MonoBehaviour 
{
    private BigBridgeState _bigBridgeState;
    private SmallBridgeState _smallBridgeState;
    public GameObject smallBridge;
    public GameObject smallRope;
    public GameObject bigBridge;
    public GameObject bigRope;
    public GameObject bigPoint;
    public GameObject sLTrigger;
    public GameObject sRTrigger;
    public GameObject bLTrigger;
    public GameObject bRTrigger;
    private T_RexControl _tRC;

    void Start()
    {
        Collider2DEvent.Get(sRTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player" && _smallBridgeState == SmallBridgeState.Down)
            {
                // The state flips before anything else, so a second entry while the lift is moving
                // is ignored.
                _smallBridgeState = SmallBridgeState.Up;
                smallBridge.GetComponent<TweenPosition>().PlayForward();
                smallRope.GetComponent<TweenScale>().PlayForward();
                App.MgrAudio.Play("machine-move-loop", true,0.5f, 0.65f);

                other.transform.parent = smallBridge.transform;
                StartCoroutine(PlayerState(other.gameObject, 3));
            }
        };

        Collider2DEvent.Get(sLTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player" && _smallBridgeState == SmallBridgeState.Up)
            {
                _smallBridgeState = SmallBridgeState.Down;
                smallBridge.GetComponent<TweenPosition>().PlayReverse();
                smallRope.GetComponent<TweenScale>().PlayReverse();
                App.MgrAudio.Play("machine-move-loop", true,0.5f, 0.65f);

                // Going down also carries the player as a child of the bridge, just as going up
                // does.
                other.transform.parent = smallBridge.transform;
                StartCoroutine(PlayerState(other.gameObject, 3));
            }
        };

        Collider2DEvent.Get(bRTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player" && _bigBridgeState == BigBridgeState.Down)
            {
                _bigBridgeState = BigBridgeState.Up;
                bigBridge.GetComponent<TweenPosition>().PlayForward();
                bigRope.GetComponent<TweenScale>().PlayForward();
                // Only the big lift also moves bigPoint, forward on the way up and in reverse on
                // the way down.
                bigPoint.GetComponent<TweenPosition>().PlayForward();
                App.MgrAudio.Play("machine-move-loop", true, 0.5f, 0.7f);

                other.transform.parent = bigBridge.transform;
                StartCoroutine(PlayerState(other.gameObject, 5));
            }
        };

        Collider2DEvent.Get(bLTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player" && _bigBridgeState == BigBridgeState.Up)
            {
                _bigBridgeState = BigBridgeState.Down;
                bigBridge.GetComponent<TweenPosition>().PlayReverse();
                bigRope.GetComponent<TweenScale>().PlayReverse();
                bigPoint.GetComponent<TweenPosition>().PlayReverse();
                App.MgrAudio.Play("machine-move-loop", true, 0.5f, 0.7f);

                other.transform.parent = bigBridge.transform;
                StartCoroutine(PlayerState(other.gameObject,5));
            }
        };
    }

    /// <summary>
    /// Takes the player out of control for t seconds. It then stops the machine loop and plays the
    /// end sound, and only after that unparents the player and gives control back.
    /// </summary>
    IEnumerator PlayerState(GameObject other, int t)
    {
        // _tRC is one shared field that each call overwrites, so it always holds the player from
        // the latest call.
        _tRC = other.GetComponent<T_RexControl>();
        _tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
        _tRC.PlayerIdle();
        yield return new WaitForSeconds(t);

        App.MgrAudio.Stop("machine-move-loop");
        App.MgrAudio.Play("machine-move-end", false, 0.5f, 1f);

        other.transform.parent = null;
        _tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
    }

    private enum SmallBridgeState
    {
        Down,
        Up,
    }
    private enum BigBridgeState
    {
        Down,
        Up,
    }
}
