/*
 * When a PlayerHead hits the trigger, it disables itself, starts the T-Rex knock and then turns
 * each bridge segment in order to its own angle.
 */
using UnityEngine;
using System.Collections;


public class Bridge_Roll : MonoBehaviour {

    public GameObject m_Trigger;
    public GameObject[] m_bridge;
    public int[] m_angle;

    void Start()
    {
        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "PlayerHead")
            {
                m_Trigger.collider2D.enabled = false;
                StartCoroutine(other.transform.GetComponentInParent<T_RexControl>().PlayerKnock());
                StartCoroutine(OpenBridge());
            }
        };
    }

    /// <summary>
    /// Each segment waits 0.5 s and then gets a 0.5 s rotation to z = m_angle[i]; with three
    /// segments, they start at 0.5, 1 and 1.5 s. m_angle needs at least as many entries as
    /// m_bridge.
    /// </summary>
    IEnumerator OpenBridge()
    {

        for (int i = 0; i < m_bridge.Length; i++)
        {
            yield return new WaitForSeconds(0.5f);
            App.MgrAudio.MultPlay("switch_plastic", 1f, 1f);
            TweenRotation.Begin(m_bridge[i], 0.5f, Quaternion.Euler(0f, 0f, m_angle[i]));
        }
    }
}
