/*
 * Drives a 2D player creature's movement, skeleton animation and sounds through three layered
 * values: a control mode saying who steers it, an activity state, and a move mode that picks speed
 * and animation. Finger events, head and body trigger events and FixedUpdate set these values, and
 * FixedUpdate turns the current combination into a rigidbody velocity on each physics step.
 * Scripted sequences run as coroutines: they cancel the idle timers, take control away, and
 * several end by calling RecoverPlayerControl or PlayerIdle. Three approach routines (meat,
 * switch, rope) store target x positions in pointA/pointB and walk the body in under SystemControl
 * until it sits inside a narrow band. They then snap it there and start the matching coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class T_RexControl : MonoBehaviour  {

	#region 自定义属性

	/// <summary>
	/// PlayerControl lets finger input and the trigger handlers act; SystemControl lets FixedUpdate
	/// steer by activity state; LoseControl leaves the body to coroutines.
	/// </summary>
	public enum ControlMode{PlayerControl,SystemControl,LoseControl}   	//玩家当前控制模式
	private ControlMode m_ControlMode;  
	public ControlMode _ControlMode                    					//玩家当前控制模式属性
	{
		get
		{
			return m_ControlMode;
		}
		set
		{
			// Returning early on an unchanged value is the pattern in every property here, so side
			// effects fire only on a real change.
			if(value==m_ControlMode)
				return;
			m_ControlMode = value;
		}
	}

	public enum PlayerState{Idle,Moving,Eat,OpenSwitch,BiteRope,Jump,Howl,Hithead,Ski,Kick}		//玩家当前状态
	private PlayerState m_PlayerState;
	public PlayerState _PlayerState										//玩家当前状态属性
	{
		get
		{
			return m_PlayerState;
		}
		set
		{
			if(value==m_PlayerState)
				return;
			m_PlayerState = value;
		}
	}

	public enum MoveMode{Run,Push,Back,Knock,Dash}						//玩家跑动控制模式
	private MoveMode m_MoveMode;
	public MoveMode _MoveMode 											//玩家跑动控制模式属性
	{
		get
		{
			return m_MoveMode;
		}
		set
		{
			if(value==m_MoveMode)
				return;
			// Switching to Back plays one of two grunts (integer Random.Range(1,3) gives 1 or 2)
			// unless backHowl is false, which PlayerDeshKnock uses to back away silently.
			if(value==MoveMode.Back)
			{
				if(backHowl)
					App.MgrAudio.Play("dinosaur_oh_"+Random.Range(1,3),false);
			}
			m_MoveMode = value;
		}
	}

	public enum MoveDirection{Left=-1,Right=1}							//玩家的朝向
	private MoveDirection m_MoveDirection = MoveDirection.Right;
	public MoveDirection _MoveDirection 								//玩家的朝向属性
	{
		get
		{		
			return m_MoveDirection;
		}
		set
		{
			if(value==m_MoveDirection)
				return ;

			// Facing is shown by mirroring the x scale; the enum's value (-1 or 1) also signs the
			// x velocity in PlayerMove.
			if(value==MoveDirection.Left)
				transform.localScale = new Vector3(-1,1,1);
			else
				transform.localScale = new Vector3(1,1,1);

			m_MoveDirection = value;
		}
	}

	enum BiteRopeControl{Front,Back,Idle}								//玩家咬绳子的方向
	private BiteRopeControl m_BiteRopeControl = BiteRopeControl.Idle;
	private BiteRopeControl _BiteRopeControl 							//玩家咬绳子方向属性
	{
		get
		{
			return m_BiteRopeControl;
		}
		set
		{
			// Ignored unless the activity state is BiteRope. Each value sets a looping animation,
			// the x speed FixedUpdate applies while biting (Front +3, Back -3, Idle 0) and whether
			// the foot particles run; footPS must already be found by PlayerGoToBiteRope.
			if(_PlayerState!=PlayerState.BiteRope)
				return;

			if(value==m_BiteRopeControl)
				return;

			if(value==BiteRopeControl.Idle)
			{
				_sA.state.SetAnimation(0,"yaoshengzi1-6",true);
				biteRopeSpeed = 0;

				footPS.Stop();
			}
			else if(value==BiteRopeControl.Front)
			{
				_sA.state.SetAnimation(0,"yaoshengzi4",true);
				biteRopeSpeed = 3;

				footPS.Play();
			}
			else if(value==BiteRopeControl.Back)
			{
				_sA.state.SetAnimation(0,"yaoshengzi2",true);
				biteRopeSpeed = -3;

				footPS.Stop();
			}

			m_BiteRopeControl = value;
		}
	}


	#endregion
	

	#region Main

	/// <summary>
	/// Written straight into world x velocity by FixedUpdate and not signed by facing.
	/// </summary>
	int biteRopeSpeed;
	/// <summary>
	/// True from the end of PlayerBiteRope until the rope reaches its far limit; gates all rope
	/// input.
	/// </summary>
	bool biteRopeMove;
	/// <summary>
	/// True only while the player is strictly between the two rope limits; tells OnFingerUp whether
	/// to slide back (Front) or stop.
	/// </summary>
	bool biteRopeControl;

	public SkeletonAnimation _sA;							
	public GameObject playerHead;						    //怪物头碰撞体
	public GameObject playerHand;							//怪物前脚碰撞体
	Transform eatTransform;									//怪物吃肉的粒子特效
	ParticleSystem eatPS;									
	GameObject stone;
	
	void Start () {
		// Needs a child named "EatPosition" holding a ParticleSystem.
		eatTransform = transform.Find("EatPosition");
		eatPS = eatTransform.GetComponentInChildren<ParticleSystem>();
		ColliderEvent();
		
		PlayerIdle();
	}

	void PlayerAnimationPlay(string animName)
	{
		// Skipping an animation that is already current lets FixedUpdate call this every step
		// without restarting the loop.
		if(_sA.AnimationName==animName)
			return;
		_sA.state.SetAnimation(0,animName,true);
	}
	
	void ColliderEvent()
	{
		// A Chain enables the front-foot collider in any control mode; a Wall or Stone under
		// player control switches to Push and records the facing at contact in flowDirection.
		Collider2DEvent.Get(playerHead).Event_TriggerEnter2D += delegate(GameObject go,Collider2D other) 
		{
			if(other.tag=="Chain")
			{
				playerHand.collider2D.enabled = true;
				App.MgrAudio.Play("chain_"+Random.Range(1,5),false);
			}

			if(other.tag=="Wall"||other.tag=="Stone")
			{
				if(_ControlMode!=ControlMode.PlayerControl)
					return;
				playerHand.collider2D.enabled=true;
				App.MgrAudio.Play("dinosaur_push_"+Random.Range(1,4),false);
				_MoveMode = MoveMode.Push;

				flowDirection = _MoveDirection;
			}
		};

		// While the head stays in a Stone under player control, the stone is remembered for
		// OnFingerUp and its angular drag is lowered to 1 while a finger is held.
		Collider2DEvent.Get(playerHead).Event_TriggerStay2D += delegate(GameObject go,Collider2D other) 
		{
			if(other.tag=="Stone")
			{
				if(_ControlMode!=ControlMode.PlayerControl)
					return;
				stone = other.gameObject;
				_MoveMode=MoveMode.Push;

				// Stone rolling sound waits 0.2 s, is not restarted while its loop is still
				// playing, and is not started once the push has ended.
				if(fingerDown)
				{
					stone.rigidbody2D.angularDrag=1; 
					if(other.name=="Snowball")
					{
						if(App.MgrAudio.IsPlaying("snow_rolls_loop"))
							return;
						App.MgrTool.YieldMethod(0.2f,()=>{
							if(_MoveMode==MoveMode.Push&&!App.MgrAudio.IsPlaying("snow_rolls_loop"))
								App.MgrAudio.Play("snow_rolls_loop",true);
						});
					}	
					else
					{
						if(App.MgrAudio.IsPlaying("rolling_stone_loop"))
							return;
						App.MgrTool.YieldMethod(0.2f,()=>{
							if(_MoveMode==MoveMode.Push&&!App.MgrAudio.IsPlaying("rolling_stone_loop"))
								App.MgrAudio.Play("rolling_stone_loop",true);
						});
					}
				}		
			}
		};

		// Undoes the enter handler and stops both rolling loops, so neither outlives the contact.
		Collider2DEvent.Get(playerHead).Event_TriggerExit2D += delegate(GameObject go, Collider2D other) 
		{
			if(other.tag=="Wall"||other.tag=="Stone")
			{
				if(_ControlMode!=ControlMode.PlayerControl)
					return;
				playerHand.collider2D.enabled=false;
				_MoveMode = MoveMode.Run;
				App.MgrAudio.Stop("rolling_stone_loop");
				App.MgrAudio.Stop("snow_rolls_loop");
			}
		};

		// The body's own trigger, not the head's; the splash plays only during Jump.
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
		{
			if(other.tag=="IntoWater"&&_PlayerState==PlayerState.Jump)
			{
				App.MgrAudio.Play("dinosaue_jump_water",false);
			}
		};

	}

	void FixedUpdate()
	{
		// Under LoseControl nothing writes velocity here, so coroutines set velocity and gravity
		// themselves; the rope ratio below is updated in every mode.
		switch(_ControlMode)
		{
			case ControlMode.PlayerControl:

				if(_PlayerState==PlayerState.Moving)
				{
					PlayerMoveMode();
				}
				else if(_PlayerState==PlayerState.BiteRope)
				{
					rigidbody2D.velocity=new Vector2(biteRopeSpeed,rigidbody2D.velocity.y);
				}
				
				break;

			case ControlMode.SystemControl:

				if(_PlayerState==PlayerState.Moving)
				{
					PlayerMoveMode();
				}
				else if(_PlayerState==PlayerState.Eat)
				{
					SystemMoveToMeat();
				}
				else if(_PlayerState==PlayerState.OpenSwitch)
				{
					SystemMoveToOpenSwitch();
				}
				else if(_PlayerState==PlayerState.BiteRope)
				{
					SystemMoveToBiteRope();
				}
				else if(_PlayerState==PlayerState.Ski)
				{
					// Ski pushes x at a constant 15 to the right whatever the facing, with y left
					// to gravity.
					PlayerAnimationPlay("tiaohenghua2");
					rigidbody2D.velocity=new Vector2(15,rigidbody2D.velocity.y);
				}

			break;
		}

		CalculateBiteRopeMoveRatio ();
	}
	

	#endregion

	#region 怪物的待机玩法

	public void PlayerIdle()
	{
		_PlayerState = PlayerState.Idle;
		// Keeping y lets a fall continue. The random idle variations start 4 s later and repeat
		// every 4 s until CancelInvoke("PlayerOtherIdle").
		rigidbody2D.velocity = new Vector2(0,rigidbody2D.velocity.y);
		PlayerAnimationPlay("huxi");
		InvokeRepeating("PlayerOtherIdle",4,4);
	}

	void PlayerOtherIdle()
	{
		// Integer Random.Range excludes the upper bound, so r is 1 to 5, one per case. Each case
		// plays a one-shot and queues the looping breath animation after it; cases 1 and 2 delay
		// their sound by 0.5 s and 0.8 s.
		int r = Random.Range(1,6);

		switch (r)
		{
			case 1:
				_sA.state.SetAnimation(0,"dahaqian",false);
				_sA.state.AddAnimation(0,"huxi",true,0);
				App.MgrTool.YieldMethod(0.5f,()=>{
					App.MgrAudio.Play("dinosaur_yawn",false,1,0.9f);
				});
				break;
			case 2:
				_sA.state.SetAnimation(0,"ditouwen",false);
				_sA.state.AddAnimation(0,"huxi",true,0);
				App.MgrTool.YieldMethod(0.8f,()=>{
					App.MgrAudio.Play("dinosaur_smell_2",false,1,0.9f);
				});
				break;
			case 3:
				_sA.state.SetAnimation(0,"huxizayan",false);
				_sA.state.AddAnimation(0,"huxi",true,0);
				break;
			case 4:
				_sA.state.SetAnimation(0,"huxizayansichukan",false);
				_sA.state.AddAnimation(0,"huxi",true,0);
				break;
			case 5:
				_sA.state.SetAnimation(0,"huxizayanyuyanzuzhuan",false);
				_sA.state.AddAnimation(0,"huxi",true,0);
				break;

		}
	}


	#endregion

	#region 怪物的移动玩法
//----------------->基础的移动玩法 以及关联的方法

	void PlayerMoveMode()
	{
		// Run 7, Push 4, Knock 7 and Dash 8 move along the facing; Back moves at 3 against it.
		switch(_MoveMode)
		{
			case MoveMode.Run:
				PlayerAnimationPlay("paoXIU2");
				PlayerMove(7);break;
			case MoveMode.Push:
				PlayerAnimationPlay("tuishitou");
				PlayerMove(4);break;
			case MoveMode.Back:
				PlayerAnimationPlay("houtui2");
				PlayerMove(3,-1);break;
			case MoveMode.Knock:
				PlayerAnimationPlay("paoZhuang");
				PlayerMove(7);break;
			case MoveMode.Dash:
				PlayerAnimationPlay("paoZhuang3");
				PlayerMove(8);break;
		}		
	}

	void PlayerMove(int moveSpeed,int d=1)
	{
		// Example: moveSpeed 3, d -1, facing Right (1) gives x velocity 3*1*-1 = -3. Y velocity is
		// kept so gravity and jumps are unaffected.
		rigidbody2D.velocity = new Vector2( moveSpeed*(int)_MoveDirection*d, rigidbody2D.velocity.y);
	}

	bool fingerDown;
	/// <summary>
	/// Facing when the head first met a Wall or Stone; a new press facing the same way replays the
	/// push grunt.
	/// </summary>
	MoveDirection flowDirection;
	Vector2 playerScreenPos;
	Vector2 fingerDownPos;

	void OnFingerDown(FingerEvent fingerEvent)
	{
		// Set before any early return, so the stone drag and RecoverPlayerControl see a held
		// finger even when this press is otherwise ignored (over UI, or while a sequence holds
		// control).
		fingerDown = true;
		fingerDownPos = fingerEvent.Position;
		
		if (UICamera.currentObject.CompareTag("UI") || UICamera.currentObject.CompareTag("PressGameObject") || _ControlMode != ControlMode.PlayerControl)
			return;
		
		// Cancelling a pending PlayerIdle means a press within 0.36 s (Run) or 0.66 s (Push) of a
		// release keeps moving instead of dropping to idle.
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		
		if (_PlayerState == PlayerState.BiteRope)
		{
			if (!biteRopeMove)
				return;
			
			playerScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			
			// Only a press left of or level with the player starts pulling; a press to the right
			// changes nothing here.
			if (fingerDownPos.x <= playerScreenPos.x)
			{
				_BiteRopeControl = BiteRopeControl.Back;
			}
		}
		else
		{
			// Other states belong to running sequences and ignore presses.
			if (_PlayerState != PlayerState.Idle && _PlayerState != PlayerState.Moving)
				return;
			
			FingerDirection();
			
			_PlayerState = PlayerState.Moving;
			
			if (App.MgrAudio.IsPlaying("dinosaur_yawn"))
				App.MgrAudio.Stop("dinosaur_yawn");
			
			if (_MoveMode == MoveMode.Push && _MoveDirection == flowDirection)
				App.MgrAudio.Play("dinosaur_push_" + Random.Range(1, 4), false);
		}
	}

	void FingerDirection()
	{
		playerScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		// A finger exactly level with the player counts as Right.
		if(fingerDownPos.x>= playerScreenPos.x)
			_MoveDirection = MoveDirection.Right;
		else
			_MoveDirection = MoveDirection.Left;
	}

	void OnFingerUp(FingerEvent fingerEvent)
	{
		// Cleared before the control check, so a release during a sequence is still seen by
		// RecoverPlayerControl.
		fingerDown = false;
		
		if (_ControlMode != ControlMode.PlayerControl)
			return;
		
		if (_PlayerState == PlayerState.BiteRope)
		{
			if (!biteRopeMove)
				return;
			
			// Released between the limits, the rope slides at +3 back toward the start limit,
			// where CalculateBiteRopeMoveRatio stops it; released at the start limit it stops at
			// once.
			if (biteRopeControl)
				_BiteRopeControl = BiteRopeControl.Front;
			else
				_BiteRopeControl = BiteRopeControl.Idle;
		}
		else
		{
			if (_PlayerState != PlayerState.Moving)
				return;
			
			// Back, Knock and Dash schedule nothing here.
			switch (_MoveMode)
			{
				case MoveMode.Run:
					Invoke("PlayerIdle", 0.36f);
					break;
				case MoveMode.Push:
					Invoke("PlayerIdle", 0.66f);
					// After the push delay, both loops stop and the remembered stone gets angular
					// drag 10000 so it stops rolling once released.
					App.MgrTool.YieldMethod(0.66f, () => {			
						App.MgrAudio.Stop("rolling_stone_loop");
						App.MgrAudio.Stop("snow_rolls_loop");
						// A pushed Wall has no stone to stop; the stone named SpecialRollStone
						// keeps its low drag and goes on rolling.
						if (stone == null || stone.name == "SpecialRollStone")
							return;
						stone.rigidbody2D.angularDrag = 10000; 
					});
					break;
			}
		}
	}
	

	#endregion

	#region 玩家恢复普通状态

	public void PlayerSystemRun()
	{
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		// FixedUpdate then keeps running at 7 along the current facing until another call changes
		// state.
		_ControlMode = ControlMode.SystemControl;
		_PlayerState = PlayerState.Moving;
		_MoveMode = MoveMode.Run;
	}

	public void PlayerLoseIdle()
	{
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		// Zeroes x velocity; input stays ignored until some call sets PlayerControl again.
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Idle;
		rigidbody2D.velocity = new Vector2(0,rigidbody2D.velocity.y);
		_sA.state.SetAnimation(0,"huxi",true);
	}

	public void RecoverPlayerControl()
	{			
		_ControlMode = ControlMode.PlayerControl;

		// A still-held finger resumes movement toward it, otherwise the player idles; the move
		// mode is left as it was.
		if(fingerDown)
		{
			FingerDirection();
			_PlayerState=PlayerState.Moving;
		}		
		else
		{
			PlayerIdle();
		}
	}
		

	#endregion

	#region 怪物的系统玩法

	//撞开悬挂物体

	public IEnumerator PlayerKnock()
	{
		// Knock runs at 7 under SystemControl for 1.0 s in total (0.2 s to the impact sound, then
		// 0.8 s), then returns to Run and hands back control.
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		_ControlMode = ControlMode.SystemControl;
		_PlayerState = PlayerState.Moving;
		_MoveMode = MoveMode.Knock;
		
		yield return new WaitForSeconds(0.2f);
		App.MgrAudio.Play("bridge_hit",false,0.5f,0.8f);
		
		yield return new WaitForSeconds(0.8f);
		_MoveMode = MoveMode.Run;		
		RecoverPlayerControl();		
	}

	//跳跃到隔壁的平台
	
	public IEnumerator PlayerJump(Vector2 v,float t)
	{	
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		// LoseControl keeps FixedUpdate from overwriting the launch velocity. Timeline: 0.2 s
		// wind-up, set v, 0.1 s, gravity 3, t seconds airborne, landing, 0.5 s, gravity 1.5; total
		// 0.8 + t, so t = 0.6 takes 1.4 s.
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Jump;
		_sA.state.SetAnimation(0,"paotiao2",false);
		App.MgrAudio.Play("dinosaur_jump",false);
		
		yield return new WaitForSeconds(0.2f);			
		rigidbody2D.velocity = v;
		
		yield return new WaitForSeconds(0.1f);
		rigidbody2D.gravityScale=3;
		 _sA.state.SetAnimation(0,"paotiao3",false);
		
		yield return new WaitForSeconds(t);
		_sA.state.SetAnimation(0,"paotiao4",false);	
		App.MgrAudio.Play("dinosaur_land_"+Random.Range(1,3),false);
		
		yield return new WaitForSeconds(0.5f);
		rigidbody2D.gravityScale=1.5f;
		RecoverPlayerControl();
	}

	//滑行
	
	public IEnumerator PlayerKick()
	{		
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Kick;
		_sA.state.SetAnimation(0,"Ashiyan",false);
		
		// Sets PlayerControl and idles directly, so unlike RecoverPlayerControl a held finger does
		// not resume movement.
		yield return new WaitForSeconds(1.26f);				
		_ControlMode = ControlMode.PlayerControl;
		PlayerIdle();
	}
	
	//碰头

	public IEnumerator PlayerHitHead()
	{
		// Only free play can be interrupted; during any scripted sequence the hit is ignored.
		if(_ControlMode!=ControlMode.PlayerControl)
			yield break;

		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Hithead;
		_sA.state.SetAnimation(0,"beiza",false);
		
		yield return new WaitForSeconds(0.8f);				
		RecoverPlayerControl();		
	}

	//高兴得分

	public IEnumerator PlayerHappyHowl()
	{		
		// Ends after 1.9 s still in LoseControl with state Howl; nothing here restores control.
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Howl;
		_sA.state.SetAnimation(0,"shenglihoujiao",false);

		yield return new WaitForSeconds(0.8f);
		App.MgrAudio.Play("tyrannosaurus_roar_2",false);
		
		yield return new WaitForSeconds(1.1f);		
	}

	//和谐的遇见敌人

	public IEnumerator PlayerMeetEnemy()
	{
		// Control mode and state are left alone; the animation runs at 0.68 speed for 2.8 s before
		// speed 1 and the breath loop return.
		_sA.timeScale = 0.68f;
		_sA.state.SetAnimation(0,"zhandouhoujiao",false);		
		
		yield return new WaitForSeconds(1.2f);
		App.MgrAudio.Play("tyrannosaurus_roar_1",false);

		yield return new WaitForSeconds(1.6f);
		_sA.timeScale = 1;
		_sA.state.SetAnimation	(0,"huxi",true);
	}

	/// <summary>
	/// False only during PlayerDeshKnock's back-up phase.
	/// </summary>
	bool backHowl = true;

	//待会后冲
	
	public IEnumerator PlayerDeshKnock()
	{
		// Backs up at 3 for 1.5 s (about 4.5 units), then dashes at 8 for 1.4 s (about 11.2
		// units). LoseControl then stops FixedUpdate refreshing velocity, and PlayerLoseIdle
		// zeroes x 0.5 s later.
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		_ControlMode = ControlMode.SystemControl;
		_PlayerState = PlayerState.Moving;
		backHowl = false;
		_MoveMode = MoveMode.Back;		
		
		yield return new WaitForSeconds(1.5f);
		backHowl = true;
		_MoveMode = MoveMode.Dash;		
		
		yield return new WaitForSeconds(1.4f);
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Idle;
		_MoveMode = MoveMode.Run;
		_sA.state.SetAnimation(0,"paoZhuang4",false);
		
		yield return new WaitForSeconds(0.5f);				
		PlayerLoseIdle();
	}

	#endregion

	#region 怪物的动画序列

	//怪物通过滑铲撒播雪花且自动平衡再滑行一段距离后减速的动画

	public IEnumerator PlayerSkiing()
	{	
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		// Timeline: 0.2 s, launch (11,10), 0.1 s, gravity 3, 0.8 s airborne, then gravity 11 and
		// SystemControl with state Ski so FixedUpdate drives x at 15; the ski loop ends 1.9 s
		// later, and gravity returns to 1.5 after 0.5 s more, about 3.5 s in all.
		_ControlMode = ControlMode.LoseControl;
		_PlayerState = PlayerState.Ski;
		
		// Needs a child named "SnowParticle"; it is found up front so it can play on landing.
		ParticleSystem ps = transform.Find("SnowParticle").GetComponent<ParticleSystem>();
		
		_sA.state.SetAnimation(0,"paotiao2",false);
		App.MgrAudio.Play("dinosaur_jump",false);
		
		yield return new WaitForSeconds(0.2f);			
		rigidbody2D.velocity = new Vector2(11,10);
		
		yield return new WaitForSeconds(0.1f);
		rigidbody2D.gravityScale=3;
		_sA.state.SetAnimation(0,"paotiao3",false);
		
		yield return new WaitForSeconds(0.8f);				
		
		_sA.state.SetAnimation(0,"tiaohenghua",false);
		rigidbody2D.gravityScale = 11;
		_ControlMode = ControlMode.SystemControl;
		
		ps.Play();
		App.MgrAudio.Play("ski_loop",true,0.8f);
		
		yield return new WaitForSeconds(0.7f);
		App.MgrAudio.Play("dinosaur_land_"+Random.Range(1,3),false);
		
		yield return new WaitForSeconds(1.2f);
		App.MgrAudio.Stop("ski_loop");
		App.MgrAudio.Play("ski_end",false);
		
		yield return new WaitForSeconds(0.5f);
		rigidbody2D.gravityScale=1.5f;
		RecoverPlayerControl();		
	}
	
	#endregion

	#region 怪物去吃肉的玩法

	GameObject food;
	Vector2 playerPoint;

	public void PlayerGoToEatMeat(GameObject meat,float pa,float pb)
	{
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		// pa and pb are the left and right stand points around the meat; FixedUpdate runs
		// SystemMoveToMeat each step from here on.
		_ControlMode = ControlMode.SystemControl;
		_PlayerState = PlayerState.Eat;
		food = meat;
		pointA = pa;
		pointB = pb;	
	}

	void SystemMoveToMeat()
	{
		// Applies the mode chosen on the previous step before this step re-evaluates it.
		PlayerMoveMode();

		if(transform.position.x<pointA-0.1f)
		{
			_MoveDirection = MoveDirection.Right;
			_MoveMode = MoveMode.Run;
		}
		else if(transform.position.x>pointB+0.1f)
		{
			_MoveDirection = MoveDirection.Left;
			_MoveMode = MoveMode.Run;
		}
		else
		{
			// Deep inside (0.05 or more from both ends) it backs away from its facing: Run covers
			// 7 units/s, 0.14 per step at the default 0.02 s physics step, so it can overshoot the
			// narrow edge band and must reverse at 3.
			if(transform.position.x<=pointB-0.05f&&transform.position.x>=pointA+0.05f)
			{
				_MoveMode = MoveMode.Back;
			}
			else
			{			
				// Inside the band 0.05 to 0.1 from either end, the player snaps to the stand point
				// on its side of the food and faces the food. Example: pointA 2, pointB 5, food
				// 3.5, x 1.95 is not below 1.9, not above 5.1 and not in [2.05, 4.95], so it snaps
				// to 2 facing Right.
				_ControlMode = ControlMode.LoseControl;
				_MoveMode = MoveMode.Run;
				transform.rigidbody2D.isKinematic=true;
				if(transform.position.x>food.transform.position.x)
				{
					_MoveDirection = MoveDirection.Left;
					transform.position = new Vector3(pointB,transform.position.y,transform.position.z);
				}
				else
				{
					_MoveDirection = MoveDirection.Right;
					transform.position = new Vector3(pointA,transform.position.y,transform.position.z);
				}				
				transform.rigidbody2D.isKinematic=false;
				
				StartCoroutine(PlayerEatMeat());
			}
		}
	}

	/// <summary>
	/// Takes 1.7 s; the food is destroyed 0.4 s after the bite starts, so the food field must not
	/// be used after that.
	/// </summary>
	IEnumerator PlayerEatMeat()
	{
		 _sA.state.SetAnimation(0,"chi",false);
		
		yield return new WaitForSeconds(0.4f);
		string[] eatV = {"dinosaur_eat_1","dinosaur_eat_2","dinosaur_eat_3"};
		App.MgrAudio.RandomPlay(eatV,false);
		
		yield return new WaitForSeconds(0.1f);
		// With no parent, the local position TweenPosition animates equals world position, so the
		// world point of eatTransform is the right target.
		food.transform.SetParent(null);
		TweenScale.Begin(food,0.4f,Vector3.zero);
		TweenPosition.Begin(food,0.4f,eatTransform.position);
		Destroy(food,0.4f);
		eatPS.Play();
		
		yield return new WaitForSeconds(1.2f);
		_ControlMode = ControlMode.PlayerControl;
		PlayerIdle();
	}

	#endregion

	#region 怪物去开关笼子的玩法

	GameObject cageObject;
	int cageID;
	GameObject switchBar;

	public void PlayerGoToOpenSwitch(GameObject cage,int id,GameObject bar,Vector2 pp)
	{
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		// id chooses the cage component PlayerOpenSwitch triggers; pp is where the player stands
		// to pull the lever, and pointB = pointA + 10 bounds the approach.
		_ControlMode = ControlMode.SystemControl;
		_PlayerState = PlayerState.OpenSwitch;
		cageObject = cage;
		cageID = id;
		switchBar = bar;
		playerPoint = pp;
		pointA = playerPoint.x;
		pointB = pointA+10;
	}

	void SystemMoveToOpenSwitch()
	{
		PlayerMoveMode();
		
		if(transform.position.x<pointA-0.1f)
		{
			_MoveDirection = MoveDirection.Right;
			_MoveMode = MoveMode.Run;
		}
		else if(transform.position.x>pointB)
		{
			_MoveDirection = MoveDirection.Left;
			_MoveMode = MoveMode.Run;
		}
		else
		{
			// Between pointA+0.1 and pointB, facing Right means it passed the spot and backs up at
			// 3, while facing Left keeps running toward pointA. Example: pointA 4, x 4.3 facing
			// Right gives Back; x 3.95 falls in [3.9, 4.1) and snaps.
			if(transform.position.x<=pointB&&transform.position.x>=pointA+0.1f)
			{
				if(_MoveDirection==MoveDirection.Right)
					_MoveMode = MoveMode.Back;
				else if(_MoveDirection==MoveDirection.Left)
					_MoveMode = MoveMode.Run;
			}
			else
			{			
				_ControlMode = ControlMode.LoseControl;
				_MoveMode = MoveMode.Run;
				_MoveDirection = MoveDirection.Right;
				// The body stays kinematic through PlayerOpenSwitch's tweens and is released at
				// its end.
				transform.rigidbody2D.isKinematic=true;
				transform.position = new Vector3(pointA,transform.position.y,transform.position.z);
				
				StartCoroutine(PlayerOpenSwitch());					
			}
		}
	}

	IEnumerator PlayerOpenSwitch()
	{	
		transform.localScale = new Vector3(1,1,1);
		
		// Positions are captured before any tween; the camera position is handed to the cage
		// routines.
		Vector2 playerPos = transform.position;
		Vector3 cameraPos = Camera.main.transform.position;
		
		TweenPosition.Begin(gameObject,0.2f,playerPoint);
		_sA.state.SetAnimation(0,"ladongyaogan1",false);
		
		yield return new WaitForSeconds(0.69f);
		TweenRotation.Begin(switchBar,0.2f,Quaternion.Euler(new Vector3(0,0,30)));
		App.MgrAudio.Play("rotate_down",false);
		
		yield return new WaitForSeconds(0.51f);		
		// An id not listed starts nothing, but the player still returns to its spot.
		switch(cageID)
		{
		case -1:
			StartCoroutine(cageObject.GetComponent<Sluice>().OpenBarDoor());	
			break;
		case 0:
			StartCoroutine(cageObject.GetComponent<Cage_Orange>().OpenDoor(cameraPos));
			break;		
		case 1:
			StartCoroutine(cageObject.GetComponent<Cage_PurpleOrCyan>().CageDown(cameraPos));
			break;	
		case 2:
			StartCoroutine(cageObject.GetComponent<Cage_LightBlue>().CageOpen(cameraPos));
			break;		
		case 501:		
			StartCoroutine(cageObject.GetComponent<Cage_Yellow>().CageOpen(cameraPos));
			break;
		case 601:	
			StartCoroutine(cageObject.GetComponent<Bridge_IceCake>().BridgeUp());
			break;
		case 602:	
			StartCoroutine(cageObject.GetComponent<Cage_Hoist>().CageOpen(cameraPos));
			break;
		case 604:	
			StartCoroutine(cageObject.GetComponent<Cage_HoistIce>().CageUp(cameraPos));
			break;
		}
		
		// Ends in LoseControl with state OpenSwitch; nothing here restores control.
		_sA.state.SetAnimation(0,"huxi",true);		
		TweenPosition.Begin(gameObject,0.2f,playerPos);
		
		yield return new WaitForSeconds(0.2f);
		transform.rigidbody2D.isKinematic=false;
	}

	#endregion

	#region 怪物去咬绳子的玩法与关联方法

	/// <summary>
	/// Shared by all three approach routines; each Go-to call overwrites them.
	/// </summary>
	float pointA,pointB;
	float playerPosX;
	float biteRopeMovePointA;
	float biteRopeMovePointB;
	GameObject ropePoint;
	Transform ropePar;
	Vector2 ropeParV;
	Transform mouthBone;
	[HideInInspector]
	public float biteRopeMoveRatio;
	ParticleSystem footPS;

	public void PlayerGoToBiteRope(float pX,GameObject rp)
	{	
		CancelInvoke("PlayerIdle");
		CancelInvoke("PlayerOtherIdle");
		_ControlMode = ControlMode.SystemControl;
		_PlayerState = PlayerState.BiteRope;
		pointA = pX;
		pointB = pointA+10;		
		ropePoint = rp;

		// The foot particles are looked up once and reused on later bites.
		if(footPS == null)
		{
			footPS = transform.Find("FootParticle").GetComponent<ParticleSystem>();
		}
	}

	void SystemMoveToBiteRope()
	{
		PlayerMoveMode();
		
		if(transform.position.x<pointA-0.1f)
		{
			_MoveDirection = MoveDirection.Right;
			_MoveMode = MoveMode.Run;
		}
		else if(transform.position.x>pointB)
		{
			_MoveDirection = MoveDirection.Left;
			_MoveMode = MoveMode.Run;
		}
		else
		{
			if(transform.position.x<=pointB&&transform.position.x>=pointA+0.1f)
			{
				if(_MoveDirection==MoveDirection.Right)
					_MoveMode = MoveMode.Back;
				else if(_MoveDirection==MoveDirection.Left)
					_MoveMode = MoveMode.Run;
			}
			else
			{			
				_ControlMode = ControlMode.LoseControl;
				_MoveMode = MoveMode.Run;
				_MoveDirection = MoveDirection.Right;
				// Unlike the switch approach, the body leaves kinematic mode right after the snap.
				transform.rigidbody2D.isKinematic=true;
				transform.position = new Vector3(pointA,transform.position.y,transform.position.z);				
				transform.rigidbody2D.isKinematic=false;	

				StartCoroutine(PlayerBiteRope());					
			}
		}
	}

	IEnumerator PlayerBiteRope()
	{		
		transform.localScale = new Vector3(1,1,1);
		
		_sA.state.SetAnimation(0,"yaoshengzi1-5",false);
		
		// After 0.1 s the rope point's own tweens and physics stop, and it is parented under
		// RopePosition and tweened to that point.
		yield return new WaitForSeconds(0.1f);
		ropePoint.GetComponent<TweenPosition>().enabled = false;
		ropePoint.GetComponent<TweenRotation>().enabled = false;
		ropePoint.rigidbody2D.isKinematic=true;
		
		// The first bite caches RopePosition and its local position so RopeParentRecove can put it
		// back.
		if(ropePar==null)
		{
			ropePar = transform.Find("RopePosition");
			ropeParV = ropePar.localPosition;
		}		
		ropePoint.transform.SetParent(ropePar);
		
		TweenPosition.Begin(ropePoint,0.4f,Vector2.zero);
		TweenRotation.Begin(ropePoint,0.2f,Quaternion.Euler(new Vector3(0,0,0)));
		
		// A zero wait resumes on a later frame, after the first rotation tween has started.
		yield return new WaitForSeconds(0f);
		ropePoint.transform.localRotation=Quaternion.Euler(new Vector3(0,0,-0.1f));
		TweenRotation.Begin(ropePoint,0.2f,Quaternion.Euler(new Vector3(0,0,-55)));
		
		yield return new WaitForSeconds(0.75f);		
		
		if(mouthBone == null)
		{
			 // Found by name across the whole scene; RopePosition is then parented to it so the
			 // rope follows the animation.
			 mouthBone = GameObject.Find("bone33").transform;
		}
		
		ropePar.SetParent(mouthBone);
		
		_sA.state.SetAnimation(0,"yaoshengzi1-6",true);
		
		_ControlMode = ControlMode.PlayerControl;
		biteRopeMove = true;
		// Start limit 0.5 left of the snap point, far limit 4 further left; pulling (Back, -3)
		// moves toward the far limit.
		biteRopeMovePointA = transform.position.x-0.5f;
		biteRopeMovePointB = biteRopeMovePointA-4;		
		
		Camera.main.GetComponent<FollowTarget>().isFollow = false;
		GameObject.Find("LeftGuideButton").GetComponent<LeftGuideButton>().LeftGuideButtonShow();
	}

	/// <summary>
	/// Example: start 10, far 6, x 8 gives ratio (10-8)/4 = 0.5 and biteRopeControl true.
	/// </summary>
	void CalculateBiteRopeMoveRatio()
	{
		if(!biteRopeMove)
			return ;
		
		playerPosX = transform.position.x;			
		
		if(playerPosX>=biteRopeMovePointA)
		{
			biteRopeControl = false;
			biteRopeMoveRatio=0;	
			// A held finger skips the stop, so a fresh pull is not cancelled the moment it starts
			// at the start limit.
			if(fingerDown)
				return;
			_BiteRopeControl = BiteRopeControl.Idle;
		}
		else if(playerPosX<=biteRopeMovePointB)
		{
			// Reaching the far limit ends rope control: presses and releases then ignore the rope
			// and the ratio stays at 1.
			biteRopeMove = false;
			biteRopeControl = false;			
			biteRopeMoveRatio = 1;
			_BiteRopeControl = BiteRopeControl.Idle;
		}
		else
		{
			biteRopeControl = true;						
			biteRopeMoveRatio = (biteRopeMovePointA-playerPosX)/4f;	
		}
	}

	public void RopeParentRecove()
	{
		// Needs PlayerBiteRope to have run, since ropePar is found there; the cached local
		// position and zero rotation are restored 0.1 s after reparenting.
		ropePar.SetParent(transform);
		App.MgrTool.YieldMethod(0.1f,()=>
		{
			ropePar.localPosition = ropeParV;
			ropePar.localRotation = Quaternion.Euler(0,0,0);
		});
	}
	
	#endregion
	
	
}
