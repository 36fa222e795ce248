/*
 * Lift bridge. Entering upTrigger while Down puts the player in system control, parents them to
 * the bridge and tweens it to (0, positionY) over 2.5 seconds, while hiding every jumpT object.
 * Leaving downTrigger while Up tweens the bridge back to zero and shows the jumpT objects again.
 * The lowering neither parents the player nor takes their control.
 */
using UnityEngine;

public class Bridge_Metal : MonoBehaviour {
    /// <summary>
    /// Starts at Down, so the first event that does anything is an entry into upTrigger.
    /// </summary>
    private BridgePlace _bridgePlace = BridgePlace.Down;
    public GameObject m_Bridge;
    public GameObject upTrigger;
    public GameObject downTrigger;
    public float positionY;
    private T_RexControl _tRC;
    public GameObject[] jumpT;

	void Start ()
    {
        Collider2DEvent.Get(upTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if(other.tag == "Player" && _bridgePlace == BridgePlace.Down)
            {
                _bridgePlace = BridgePlace.Up;
                other.transform.parent = m_Bridge.transform;
                _tRC = other.GetComponent<T_RexControl>();
                _tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
                _tRC.PlayerIdle();
                App.MgrAudio.Play("bridge_change", false, 1f, 0.7f);
                TweenPosition.Begin(m_Bridge, 2.5f, new Vector2(0f, positionY));
                // The callback is given 2.5, the same length as the tween. It unparents the player
                // and gives control back.
                App.MgrTool.YieldMethod(2.5f, () =>
                {
                    other.transform.parent = null;
                    _tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
                });
                for (int i = 0; i < jumpT.Length; i++)
                {
                    jumpT[i].SetActive(false);
                }
            }
        };

        Collider2DEvent.Get(downTrigger).Event_TriggerExit2D += (go, other) =>
        {
            if (other.tag == "Player" && _bridgePlace == BridgePlace.Up)
            {
                App.MgrAudio.Play("bridge_change", false, 1f, 0.7f);
                TweenPosition.Begin(m_Bridge, 2.5f, Vector2.zero);
                // The state changes only after the tween starts, but both happen in the same
                // handler, so an exit while Down is still ignored.
                _bridgePlace = BridgePlace.Down;
                for (int i = 0; i < jumpT.Length; i++)
                {
                    jumpT[i].SetActive(true);
                }
            }
        };
	}

    private enum BridgePlace
    {
        Up, 
        Down,
    }
}
