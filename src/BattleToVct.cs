/*
 * Runs a scripted encounter. When the Player enters, the trigger disables itself, the T-Rex is put
 * in a lose-idle pose, and Battle runs as a timed coroutine. It pans the camera, shows the meat,
 * brings in the velociraptor, then returns the camera, hides the raptor and gives control back to
 * the player.
 */
using UnityEngine;
using System.Collections;

public class BattleToVct : MonoBehaviour {

    public Velociraptor _velociraptor;
    private T_RexControl _TRC;
    public Meat _meat;

    private GameObject m_Camera;
    private Vector3 cameraPos;

    void Start()
    {
        m_Camera = Camera.main.gameObject;
        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player")
            {
                gameObject.collider2D.enabled = false;
                _TRC = other.GetComponent<T_RexControl>();
                _TRC.PlayerLoseIdle();
                StartCoroutine(Battle());
            }
        };
    }

    /// <summary>
    /// The waits add up to 17.5 seconds (0.5 + 1.5 + 1 + 4 + 8 + 1). Camera following stays off for
    /// that whole span and is switched back on at the end.
    /// </summary>
    IEnumerator Battle()
    {
        yield return new WaitForSeconds(0.5f);
        // This saved position is the base for all three pans: first +13.5 on x, then +4.5 on x,
        // then back to the base itself.
        cameraPos = m_Camera.transform.position;
        m_Camera.GetComponent<FollowTarget>().isFollow = false;
        TweenPosition.Begin(m_Camera, 1.5f, cameraPos + new Vector3(13.5f,0f,0f));

        yield return new WaitForSeconds(1.5f);
        StartCoroutine(_meat.MeatShow(false));
        yield return new WaitForSeconds(1);
        _velociraptor.gameObject.SetActive(true);
        _velociraptor._VctState = Velociraptor.VctState.Come;

        yield return new WaitForSeconds(4);
        TweenPosition.Begin(m_Camera, 1.5f, cameraPos + new Vector3(4.5f, 0f, 0f));
        yield return new WaitForSeconds(8);
        TweenPosition.Begin(m_Camera, 1f, cameraPos);
        yield return new WaitForSeconds(1);
        _velociraptor.gameObject.SetActive(false);
        m_Camera.GetComponent<FollowTarget>().isFollow = true;
        _TRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
        _TRC.PlayerIdle();
        _meat.MeatCanClick();
        // The trigger collider is already off; deactivating the object ends the encounter for
        // good.
        this.gameObject.SetActive(false);
    }
}
