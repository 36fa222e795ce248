using UnityEngine;
using System.Collections;

/// <summary>
/// The raptor of the meat battle. Set to Come, it runs in toward the T-Rex and stops
/// meetDistance before him; it howls while he roars at it, then runs back out the way it came.
/// </summary>
public class Velociraptor : MonoBehaviour {

	public enum VctState{Idle,Come,Meet,Back}
	private VctState m_VctState;
	public VctState _VctState
	{
		get
		{
			return m_VctState;
		}
		set
		{
			if(value==m_VctState)
				return;
			if(value==VctState.Come||value==VctState.Back)
				_sA.state.SetAnimation(0,_dAnimation.run,true);
			m_VctState = value;
		}
	}

	public SkeletonAnimation _sA;
	public DinosaurAnimation _dAnimation;
	public float moveSpeed = 8f;
	public float meetDistance = 8f;

	T_RexControl _TRC;
	int direction;

	void Start(){
		_TRC = GameObject.FindGameObjectWithTag("Player").GetComponent<T_RexControl>();
	}

	void FixedUpdate(){
		if(_VctState==VctState.Come){
			float dis = _TRC.transform.position.x - transform.position.x;
			direction = dis > 0 ? 1 : -1;
			if(dis*direction <= meetDistance){
				_VctState = VctState.Meet;
				StartCoroutine(MeetTRex());
			}
		}

		// It runs while coming or going back, facing its way (the art faces left), and stands while
		// meeting.
		if(_VctState==VctState.Come||_VctState==VctState.Back){
			transform.localScale = new Vector3(-direction,1,1);
			rigidbody2D.velocity = new Vector2(moveSpeed*direction,rigidbody2D.velocity.y);
		}else{
			rigidbody2D.velocity = new Vector2(0,rigidbody2D.velocity.y);
		}
	}

	IEnumerator MeetTRex(){
		_sA.state.SetAnimation(0,_dAnimation.howl,false);
		_sA.state.AddAnimation(0,_dAnimation.idle_1,true,0);
		StartCoroutine(_TRC.PlayerMeetEnemy());

		// The T-Rex's roar lasts 2.8 s.
		yield return new WaitForSeconds(2.8f);
		direction = -direction;
		_VctState = VctState.Back;
	}
}
