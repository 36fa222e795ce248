/*
 * Gear-driven lift with two states. Entering the right trigger while Down parents the player to
 * the bridge, plays the bridge and rope tweens forward and spins the gears clockwise. Leaving the
 * bridge collider while Up plays the tweens in reverse and spins the gears counter-clockwise. Each
 * event flips _bridgeState first, so repeated events in the same direction do nothing. PlayerState
 * on the way up, or a YieldMethod callback given 4 on the way down, later stops the gear sound and
 * rotation.
 */
using UnityEngine;
using System.Collections;

public class Bridge_Gear : MonoBehaviour 
{
    /// <summary>
    /// Defaults to Down, the first enum member, so the first move has to come from the right
    /// trigger.
    /// </summary>
    private BridgeState _bridgeState;
    public GameObject bigGear;
    public GameObject smallGear;
    public GameObject smallGearb;
    public GameObject bridge;
    public GameObject rope;
    public GameObject leftTrigger;
    public GameObject rightTrigger;
    private T_RexControl _tRC;
    private bool isRotation;

    private GearRotate _gearRotate = GearRotate.Stop;

    void Start()
    {
        Collider2DEvent.Get(rightTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if(other.tag == "Player" && _bridgeState == BridgeState.Down)
            {
                _bridgeState = BridgeState.Up;
                // Parenting makes the player ride the bridge tween; PlayerState unparents them
                // after 4 seconds.
                other.transform.parent = bridge.transform;

                bridge.GetComponent<TweenPosition>().PlayForward();
                rope.GetComponent<TweenScale>().PlayForward();
                StartCoroutine(PlayerState(other.gameObject));
                _gearRotate = GearRotate.CW;
                isRotation = true;
                App.MgrAudio.Play("small_gear_loop", false, 1f, 1f);

                // The left trigger is on only while the bridge is up.
                leftTrigger.collider2D.enabled = true;

            }
        };
        Collider2DEvent.Get(bridge).Event_TriggerExit2D += (go, other) =>
        {
            if (other.tag == "Player" && _bridgeState == BridgeState.Up)
            {
                _bridgeState = BridgeState.Down;

                bridge.GetComponent<TweenPosition>().PlayReverse();
                rope.GetComponent<TweenScale>().PlayReverse();
                _gearRotate = GearRotate.CCW;
                isRotation = true;
                App.MgrAudio.Play("small_gear_loop", false, 1f, 1f);

                leftTrigger.collider2D.enabled = false;

                App.MgrTool.YieldMethod(4, () =>
                {
                    App.MgrAudio.Stop("small_gear_loop");
                    _gearRotate = GearRotate.Stop;
                    isRotation = false;
                });
            }
        };
    }

    /// <summary>
    /// Holds the player in system control for 4 seconds, then releases them, stops the loop sound
    /// and halts the gears.
    /// </summary>
    IEnumerator PlayerState(GameObject other)
    {
        _tRC = other.GetComponent<T_RexControl>();
        _tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
        _tRC.PlayerIdle();
        yield return new WaitForSeconds(4);
        other.transform.parent = null;
        _tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;

        App.MgrAudio.Stop("small_gear_loop");
        _gearRotate = GearRotate.Stop;
        isRotation = false;
    }

    /// <summary>
    /// Rotates on every physics step while isRotation is set. The Stop state passes 0, so the gears
    /// do not turn.
    /// </summary>
    void FixedUpdate()
    {
        if(isRotation)
        {
            if (_gearRotate == GearRotate.CW)
            {
                GearRotation(1);
            }
            else if (_gearRotate == GearRotate.CCW)
            {
                GearRotation(-1);
            }
            else GearRotation(0);
        }
    }
    private void GearRotation(int i)
    {
        bigGear.transform.Rotate(Vector3.forward * i);
        // The small gears turn twice as many degrees per step as the big one, and smallGearb turns
        // the opposite way. Example: CW gives the big gear +1, smallGear +2 and smallGearb -2
        // degrees about z.
        smallGear.transform.Rotate(Vector3.forward * 2 * i);
        smallGearb.transform.Rotate(Vector3.back * 2 * i);
    }
    private enum GearRotate
    {
        CW,
        CCW,
        Stop,
    }

    private enum BridgeState
    {
        Down,
        Up,
    }
}
