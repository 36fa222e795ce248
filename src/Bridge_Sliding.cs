/*
 * Sliding platform moved by its own TweenPosition. Entering rightTrigger while Left plays the
 * tween forward; entering leftTrigger while Right plays it in reverse. Each move carries the
 * player as a child under system control with a looping machine sound. After moveTime, a callback
 * stops the loop, plays the end sound, unparents the player and gives control back. The state
 * flips before the move, so more trigger events in the same direction are ignored.
 */
using UnityEngine;

public class Bridge_Sliding : MonoBehaviour {

    public GameObject m_Bridge;
    /// <summary>
    /// Left is the first enum member and so the default, which means the first move comes from
    /// rightTrigger.
    /// </summary>
    private BridgePlace _bridgePlace;
    public GameObject leftTrigger;
    public GameObject rightTrigger;
    private T_RexControl _tRC;
    /// <summary>
    /// How long the player stays parented and under system control on each move; 3.5 unless set in
    /// the inspector.
    /// </summary>
    public float moveTime = 3.5f;

    void Start()
    {
        Collider2DEvent.Get(rightTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if(other.tag == "Player" && _bridgePlace == BridgePlace.Left)
            {
                _bridgePlace = BridgePlace.Right;
                other.transform.parent = m_Bridge.transform;
                _tRC = other.GetComponent<T_RexControl>();
                _tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
                _tRC.PlayerIdle();
                App.MgrAudio.Play("machine-move-loop", true, 0.6f, 0.9f);
                m_Bridge.GetComponent<TweenPosition>().PlayForward();
                App.MgrTool.YieldMethod(moveTime, () =>
                {
                    App.MgrAudio.Stop("machine-move-loop");
                    App.MgrAudio.Play("machine-move-end", false, 1f, 1f);

                    other.transform.parent = null;
                    _tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
                });
            }
        };

        Collider2DEvent.Get(leftTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player" && _bridgePlace == BridgePlace.Right)
            {
                _bridgePlace = BridgePlace.Left;
                other.transform.parent = m_Bridge.transform;
                _tRC = other.GetComponent<T_RexControl>();
                _tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
                _tRC.PlayerIdle();
                App.MgrAudio.Play("machine-move-loop", true, 0.6f, 0.9f);
                m_Bridge.GetComponent<TweenPosition>().PlayReverse();
                App.MgrTool.YieldMethod(moveTime, () =>
                {
                    App.MgrAudio.Stop("machine-move-loop");
                    App.MgrAudio.Play("machine-move-end", false, 1f, 1f);

                    other.transform.parent = null;
                    _tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
                });
            }
        };
    }

    private enum BridgePlace
    {
        Left,
        Right,
    }
}
