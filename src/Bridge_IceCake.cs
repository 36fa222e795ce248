/*
 * Ice-cake elevator worked by a switch. Pressing the switch while the player has control disables
 * it and sends the T-Rex to a point 6.3 left of and 1 below the switch through
 * PlayerGoToOpenSwitch. BridgeUp, which is public, lifts the rider to local (0, 16.2). Entering
 * downTrigger runs BridgeDown, which brings the cake back to zero and re-enables the switch.
 * Entering loopTrigger snaps the cake home at once and re-enables the switch with no animation.
 */
using UnityEngine;
using System.Collections;

public class Bridge_IceCake : MonoBehaviour {

    public GameObject m_Switch;
    public GameObject m_SwitchBar;
    private Vector2 tRexPoint;
    private T_RexControl _TRC;
    public GameObject iceCake;
    public GameObject downTrigger;
    public GameObject loopTrigger;
    public GameObject[] ropes;
    public GameObject otherRope;


	void Start () 
    {
        _TRC = GameObject.FindGameObjectWithTag("Player").GetComponent<T_RexControl>();
        // The target point is worked out once, at Start. Example: a switch at (10, 2) gives (3.7,
        // 1).
        tRexPoint = new Vector2(m_Switch.transform.position.x - 6.3f, m_Switch.transform.position.y - 1f);
        UIEventListener.Get(m_Switch).onPress += (go, isDown) =>
        {
            // Only the press-down is handled. Releases, and presses while the T-Rex is in system
            // control, do nothing.
            if (isDown == true )
            {
                if (_TRC._ControlMode == T_RexControl.ControlMode.PlayerControl)
                {
                    App.MgrAudio.Play("click_touch_cartoon", false, 1f, 1f);
                    App.MgrTool.TweenPress(m_Switch, 0.2f, 1.2f);
                    App.MgrTool.TweenPress(m_SwitchBar, 0.2f, 1.2f);
                    m_Switch.collider2D.enabled = false;
                    _TRC.PlayerGoToOpenSwitch(this.gameObject, 601, m_SwitchBar, tRexPoint);
                }
            }
        };

        Collider2DEvent.Get(downTrigger).Event_TriggerEnter2D += (go,other) =>
        {
            if(other.tag == "Player")
            {
                // downTrigger disables itself so BridgeDown starts only once; BridgeUp turns it
                // back on.
                downTrigger.collider2D.enabled = false;
                StartCoroutine(BridgeDown());
                m_SwitchBar.GetComponent<TweenScale>().enabled = true;
                m_SwitchBar.transform.localRotation = Quaternion.Euler(0f,0f,80f);
            }
        };
        Collider2DEvent.Get(loopTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player")
            {
                loopTrigger.collider2D.enabled = false;
                downTrigger.collider2D.enabled = false;
                m_Switch.collider2D.enabled = true;
                // Snaps the cake straight to its base and skips the BridgeDown tween.
                iceCake.transform.localPosition = Vector2.zero;
                m_SwitchBar.transform.localRotation = Quaternion.Euler(0f, 0f, 80f);
            }
        };
	}

    /// <summary>
    /// After 0.25 s the T-Rex is parented to the cake and rides a 3 s ease-in-out rise. At 2.25 s
    /// the ropes tween to scale 1 and otherRope hides. At 2.75 s the gear loop ends with
    /// bridge_end. At 3.25 s, when the rise ends, both triggers are re-armed, the T-Rex is
    /// unparented and the player gets control back.
    /// </summary>
    public IEnumerator BridgeUp()
    {
        yield return new WaitForSeconds(0.25f);
        _TRC.transform.SetParent(iceCake.transform);
        TweenPosition tween = TweenPosition.Begin(iceCake, 3f, new Vector2(0f,16.2f));
        tween.method = UITweener.Method.EaseInOut;
        App.MgrAudio.Play("gears_loop", true, 1f, 1f);

        yield return new WaitForSeconds(2f);
        for (int i = 0; i < ropes.Length; i++)
        {
            TweenScale scale = TweenScale.Begin(ropes[i], 1f, Vector2.one);
            scale.method = UITweener.Method.EaseInOut;
        }
        otherRope.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        App.MgrAudio.Play("bridge_end", false, 1f, 1f);
        App.MgrAudio.Stop("gears_loop");

        yield return new WaitForSeconds(0.5f);
        downTrigger.collider2D.enabled = true;
        loopTrigger.collider2D.enabled = true;
        _TRC.transform.SetParent(null);
        _TRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
        _TRC.PlayerIdle();
    }
    /// <summary>
    /// Mirrors BridgeUp on the way down. The ropes stretch to 1.08 at once and otherRope appears.
    /// The end sound plays at 2.75 s, and at 3.25 s, when the descent ends, the switch is
    /// re-enabled and the T-Rex is released.
    /// </summary>
    private IEnumerator BridgeDown()
    {
        _TRC.PlayerLoseIdle();
        yield return new WaitForSeconds(0.25f);
        _TRC.transform.SetParent(iceCake.transform);
        TweenPosition tween = TweenPosition.Begin(iceCake, 3f, Vector2.zero);
        tween.method = UITweener.Method.EaseInOut;
        App.MgrAudio.Play("gears_loop", true, 1f, 1f);

        for (int i = 0; i < ropes.Length; i++)
        {
            TweenScale scale = TweenScale.Begin(ropes[i], 1f, Vector2.one * 1.08f);
            scale.method = UITweener.Method.EaseInOut;
        }
        otherRope.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        App.MgrAudio.Play("bridge_end", false, 1f, 1f);
        App.MgrAudio.Stop("gears_loop");
        yield return new WaitForSeconds(0.5f);
        m_Switch.collider2D.enabled = true;
        _TRC.transform.SetParent(null);
        _TRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
        _TRC.PlayerIdle();
    }
}
