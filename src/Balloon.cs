/*
 * Balloon that sways from random sideways pushes. When the Player enters its trigger, the first
 * rope chain is freed to physics and the balloon's parent is destroyed after 10 seconds. When the
 * balloon is clicked, it pops: its colliders turn off, the sway stops, the sprite changes and the
 * rope plays its disappear coroutine.
 */
using UnityEngine;


public class Balloon : MonoBehaviour {

    public GameObject m_Trigger;
    public Color balloonColor;
    public GameObject m_Sprite;
    public MyRope rope;
    private bool isbreak;

	void Start ()
    {
        // The first push comes after 2 seconds and then every 5 seconds, until BalloonBroken
        // cancels it.
        InvokeRepeating("BalloonSwing", 2f, 5f);

        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Player")
            {
                m_Trigger.collider2D.enabled = false;
                // Making the first chain non-kinematic hands the rope over to physics.
                rope.chains[0].rigidbody2D.isKinematic = false;
                App.MgrAudio.MultPlay("balloon_fly", 1f, 1f);
                Destroy(transform.parent.gameObject, 10);
            }
        };
        UIEventListener.Get(gameObject).onClick += delegate(GameObject go)
        {
            gameObject.collider2D.enabled = false;
            m_Trigger.collider2D.enabled = false;
            isbreak = true;
            BalloonBroken();
        };
	}
    private void BalloonSwing()
    {
        // Random.Range with ints leaves out the upper bound, so the multiplier runs from -4 to 4
        // and the x force from -40 to 40; a roll of 0 gives no push.
        rigidbody2D.AddForce(Vector2.right * Random.Range(-4, 5) * 10);
    }

    private void BalloonBroken()
    {
        App.MgrAudio.MultPlay("ballon_break", 1f, 1f);
        CancelInvoke("BalloonSwing");
        gameObject.rigidbody2D.isKinematic = true;
        m_Sprite.collider2D.enabled = false;
        m_Sprite.GetComponent<SpriteRenderer>().color = balloonColor;
        m_Sprite.GetComponent<Animator>().enabled = true;
        StartCoroutine(rope.RopeDisappear());
    }
}
