using UnityEngine;

public class Snowball : MonoBehaviour {

    private float ballscale;
    private float ballStartPosX;
    private float ballNowPosX;
    private bool impacted;
	// Use this for initialization
	void Start () {
        ballStartPosX = transform.position.x;

	    Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
	    {
            // The impact sound plays only on the first contact with the object named "Di".
            if (other.gameObject.name == "Di" && !impacted)
            {
                App.MgrAudio.Play("snow_ball_impact", 0.4f);
                impacted = true;
            }
	    };
	}
	// Update is called once per frame
	void Update () {
	    if (transform.localScale.x < 1.1f)
	    {
	        ballNowPosX = transform.position.x;
	        // Scale grows 0.02 per unit moved right from the start, beginning at 0.8; for example,
	        // 10 units gives 1.0. Growth stops once the scale reaches 1.1.
	        ballscale = 0.8f + (ballNowPosX - ballStartPosX) * 0.02f;
	        transform.localScale = new Vector2(ballscale, ballscale);
	    }
			
	}
}
