/*
 * Checks the T-Rex controller's response to finger input, pushing, eating, switches, rope biting,
 * jump pads and scripted moves. The tests feed finger downs and ups, touches and contact messages,
 * then read control mode, player state, velocity, animation name and sounds after timed runs. A
 * positive offset given to Beside makes the T-Rex run right and a negative one left, as the
 * velocity asserts show. SluiceScene and Pad build fixtures shared by two tests each. Several
 * tests call PlayerLoseIdle to check that input is ignored while the game drives, and
 * RecoverPlayerControl to hand control back.
 */
using UnityEngine;
using Xunit;
using static Scene;
using Mode = T_RexControl.ControlMode;
using State = T_RexControl.PlayerState;

public class PlayerTests : GameTest
{
	[Fact]
	public void IdleBreathesAndFidgetsEvery4Seconds()
	{
		T_RexControl rex = TRex();
		Run(0.1f);
		Assert.Equal("huxi", rex._sA.AnimationName);
		// After 4 s the idle animation is expected to have given way to another, and to return
		// within one more second.
		Run(4f);
		Assert.NotEqual("huxi", rex._sA.AnimationName);
		Run(1f);
		Assert.Equal("huxi", rex._sA.AnimationName);
	}

	[Fact]
	public void AFingerBesideTheTRexRunsHimThatWay()
	{
		T_RexControl rex = TRex();
		Run(0.1f);
		FingerGestures.Down(Beside(rex, 100f));
		Run(0.5f);
		// The running speed is expected to be exactly 7.
		Assert.Equal(7f, rex.rigidbody2D.velocity.x);
		Assert.Equal("paoXIU2", rex._sA.AnimationName);
		FingerGestures.Up(Vector2.zero);
		// After release the state is still expected to be Moving at 0.3 s, and Idle with zero
		// speed by 0.4 s.
		Run(0.3f);
		Assert.Equal(State.Moving, rex._PlayerState);
		Run(0.1f);
		Assert.Equal(State.Idle, rex._PlayerState);
		Assert.Equal(0f, rex.rigidbody2D.velocity.x);
		FingerGestures.Down(Beside(rex, -100f));
		Run(0.2f);
		Assert.Equal(-7f, rex.rigidbody2D.velocity.x);
		// Running left is expected to flip localScale.x to -1.
		Assert.Equal(-1f, rex.transform.localScale.x);
	}

	[Fact]
	public void ATouchOnUIOrWhileTheGameDrivesDoesNothing()
	{
		T_RexControl rex = TRex();
		GameObject button = Collider("Button");
		button.tag = "UI";
		Run(0.1f);
		// The press lands on an object tagged UI, so it is expected not to start a run.
		FingerGestures.Down(Beside(rex, 100f), button);
		Run(0.2f);
		FingerGestures.Up(Vector2.zero);
		// After PlayerLoseIdle a plain press is expected to be ignored too.
		rex.PlayerLoseIdle();
		FingerGestures.Down(Beside(rex, 100f));
		Run(0.2f);
		Assert.Equal(State.Idle, rex._PlayerState);
		Assert.Equal(0f, rex.rigidbody2D.velocity.x);
	}

	[Theory]
	[InlineData("Stone", "rolling_stone_loop", 10000f)]
	[InlineData("Snowball", "snow_rolls_loop", 10000f)]
	[InlineData("SpecialRollStone", "rolling_stone_loop", 1f)]
	[InlineData("Wall", "rolling_stone_loop", 0.05f)]
	public void TheHeadOnAStoneOrWallPushesIt(string name, string sound, float dragAfter)
	{
		T_RexControl rex = TRex();
		GameObject stone = Body(name, null, 4f);
		// Stone, Snowball and SpecialRollStone all get the Stone tag, so only their names tell
		// them apart.
		stone.tag = name == "Wall" ? "Wall" : "Stone";
		Run(0.1f);
		Send(rex.playerHead, "OnTriggerEnter2D", stone);
		Assert.Equal(T_RexControl.MoveMode.Push, rex._MoveMode);
		// Starting a push is expected to enable the hand collider and play a push sound.
		Assert.True(rex.playerHand.collider2D.enabled && Heard("dinosaur_push_"));
		FingerGestures.Down(Beside(rex, 100f));
		// The push needs both the held finger and the head staying in contact, and is expected to
		// move at 4, slower than a run.
		Send(rex.playerHead, "OnTriggerStay2D", stone);
		Run(0.3f);
		Assert.Equal(4f, rex.rigidbody2D.velocity.x);
		Assert.Equal("tuishitou", rex._sA.AnimationName);
		Assert.Equal(name != "Wall", App.MgrAudio.IsPlaying(sound));
		FingerGestures.Up(Vector2.zero);
		Run(0.7f);
		Assert.False(App.MgrAudio.IsPlaying(sound));
		Assert.Equal(State.Idle, rex._PlayerState);
		Assert.Equal(dragAfter, stone.rigidbody2D.angularDrag);
		Send(rex.playerHead, "OnTriggerExit2D", stone);
		// Leaving the object is expected to switch back from Push to Run.
		Assert.Equal(T_RexControl.MoveMode.Run, rex._MoveMode);
	}

	[Theory]
	[InlineData(0f, 19.3f, 1f)]
	[InlineData(40f, 30.6f, -1f)]
	public void PressingTheMeatWalksToItAndEatsIt(float start, float eatAt, float facing)
	{
		T_RexControl rex = TRex(start);
		Meat meat = Meat(25f);
		Run(0.1f);
		Touch(meat.m_Meat);
		Assert.Equal(State.Eat, rex._PlayerState);
		RunUntil(() => rex._sA.AnimationName == "chi", 5f);
		Assert.Equal(eatAt, rex.transform.position.x, 2);
		Assert.Equal(facing, rex.transform.localScale.x);
		// The meat is expected to be destroyed within a second of the eating animation starting.
		RunUntil(() => !meat, 1f);
		Assert.True(rex.GetComponentInChildren<ParticleSystem>().isPlaying && Heard("dinosaur_eat_"));
		Run(1.3f);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
	}

	[Fact]
	public void TheMeatIgnoresAPressWhileTheTRexIsNotInControl()
	{
		T_RexControl rex = TRex();
		Meat meat = Meat(10f);
		Run(0.1f);
		rex.PlayerLoseIdle();
		Touch(meat.m_Meat);
		Assert.Equal(State.Idle, rex._PlayerState);
		// The meat's collider is expected to stay on, since the press was ignored.
		Assert.True(meat.m_Meat.collider2D.enabled);
	}

	/// <summary>
	/// The switch sits at (16.3, 1) with its bar as a child; the door and blocking collider sit at
	/// x 20 under the sluice.
	/// </summary>
	static Sluice SluiceScene()
	{
		Sluice sluice = Obj("Sluice").AddComponent<Sluice>();
		sluice.m_Switch = Collider("Switch", null, 16.3f, 1f);
		sluice.m_SwitchBar = Obj("Bar", sluice.m_Switch);
		sluice.barDoor = Obj("BarDoor", sluice.gameObject, 20f);
		sluice.m_Collder = Collider("Block", sluice.gameObject, 20f);
		return sluice;
	}

	[Fact]
	public void ASwitchWalksTheTRexToItAndHisLeverOpensTheSluice()
	{
		T_RexControl rex = TRex();
		Sluice sluice = SluiceScene();
		Run(0.1f);
		Touch(sluice.m_Switch);
		RunUntil(() => rex._sA.AnimationName == "ladongyaogan1", 3f);
		// The T-Rex is expected to pull the lever standing at x 10, checked to two decimals.
		Assert.Equal(10f, rex.transform.position.x, 2);
		Run(1.3f);
		Assert.Equal(30f, sluice.m_SwitchBar.transform.localRotation.eulerAngles.z, 1);
		// The blocking collider is expected to be deactivated once the lever turns to 30.
		Assert.False(sluice.m_Collder.activeSelf);
		Run(1f);
		// The door is expected to have risen to local y 4.5 and control to be back.
		Assert.Equal(4.5f, sluice.barDoor.transform.localPosition.y, 3);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
	}

	[Fact]
	public void AOneShotSwitchIgnoresASecondPress()
	{
		T_RexControl rex = TRex();
		Sluice sluice = SluiceScene();
		Run(0.1f);
		Touch(sluice.m_Switch);
		Run(5f);
		// The second press comes after the first use has finished, and is expected to change
		// nothing.
		Touch(sluice.m_Switch);
		Run(0.1f);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
		Assert.NotEqual(State.OpenSwitch, rex._PlayerState);
	}

	[Fact]
	public void BitingARopePullsItBackAndWalksForward()
	{
		T_RexControl rex = TRex();
		// The rope end is a kinematic body at (6, 2) with stopped position and rotation tweens.
		GameObject rope = Body("RopeEnd", null, 6f, 2f);
		rope.AddComponent<TweenPosition>().enabled = false;
		rope.AddComponent<TweenRotation>().enabled = false;
		GameObject guide = Collider("LeftGuideButton");
		guide.AddComponent<SpriteRenderer>();
		guide.AddComponent<LeftGuideButton>();
		// The guide button starts unclickable and is expected to be enabled once the rope is held.
		guide.collider2D.enabled = false;
		Run(0.1f);
		rex.PlayerGoToBiteRope(5f, rope);
		RunUntil(() => rex._ControlMode == Mode.PlayerControl, 3f);
		Transform holder = rope.transform.parent;
		// The rope is expected to be reparented to a holder under an object named bone33.
		Assert.Equal("bone33", holder.parent.name);
		Assert.False(Camera.main.GetComponent<FollowTarget>().isFollow);
		Assert.True(guide.collider2D.enabled);
		FingerGestures.Down(Beside(rex, -100f));
		Run(1f);
		Assert.Equal("yaoshengzi2", rex._sA.AnimationName);
		// Pulling left for 1 s is expected to raise biteRopeMoveRatio to about 0.625, compared to
		// one decimal.
		Assert.Equal(0.625f, rex.biteRopeMoveRatio, 1);
		FingerGestures.Up(Vector2.zero);
		Run(0.1f);
		Assert.Equal("yaoshengzi4", rex._sA.AnimationName);
		Run(1.5f);
		// 1.5 s after release the ratio is expected back at 0.
		Assert.Equal(0f, rex.biteRopeMoveRatio);
		Assert.Equal("yaoshengzi1-6", rex._sA.AnimationName);
		rex.RopeParentRecove();
		Run(0.2f);
		// RopeParentRecove is expected to bring the holder back under the T-Rex at local x 2.5.
		Assert.Same(rex.transform, holder.parent);
		Assert.Equal(2.5f, holder.localPosition.x, 3);
	}

	static PlayerJump Pad(PlayerJump.JumpDirection direction)
	{
		PlayerJump pad = Collider("Pad").AddComponent<PlayerJump>();
		pad._jumpDirection = direction;
		// Every pad launches at (6, 12) with time 0.5; the tests expect the sign of x to follow
		// the run direction.
		pad.velocity = new Vector2(6f, 12f);
		pad.time = 0.5f;
		return pad;
	}

	[Fact]
	public void AJumpPadLaunchesTheRunningTRex()
	{
		T_RexControl rex = TRex();
		PlayerJump pad = Pad(PlayerJump.JumpDirection.Right);
		Run(0.1f);
		FingerGestures.Down(Beside(rex, 100f));
		Run(0.1f);
		Send(pad.gameObject, "OnTriggerEnter2D", rex.gameObject);
		Assert.Equal(Mode.LoseControl, rex._ControlMode);
		Run(0.25f);
		Assert.Equal(12f, rex.rigidbody2D.velocity.y);
		Run(0.1f);
		// During the jump gravityScale is expected to be 3, and back at 1.5 after landing.
		Assert.Equal(3f, rex.rigidbody2D.gravityScale);
		Run(1f);
		Assert.Equal(1.5f, rex.rigidbody2D.gravityScale);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
		Assert.True(Heard("dinosaur_land_"));
	}

	[Fact]
	public void JumpPadsTakeOnlyTheirDirection()
	{
		T_RexControl rex = TRex();
		PlayerJump right = Pad(PlayerJump.JumpDirection.Right), twoway = Pad(PlayerJump.JumpDirection.Twoway);
		Run(0.1f);
		Send(right.gameObject, "OnTriggerEnter2D", rex.gameObject);
		// An idle T-Rex on a right-only pad is expected not to be launched.
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
		FingerGestures.Down(Beside(rex, -100f));
		Run(0.1f);
		Send(twoway.gameObject, "OnTriggerEnter2D", rex.gameObject);
		Run(0.25f);
		// Running left onto a two-way pad is expected to launch him at -6.
		Assert.Equal(-6f, rex.rigidbody2D.velocity.x);
	}

	[Fact]
	public void ScriptedMovesPlayTheirAnimationsAndEndWithControlAsTheySay()
	{
		T_RexControl rex = TRex();
		Run(0.1f);
		rex.StartCoroutine(rex.PlayerKnock());
		Run(0.1f);
		Assert.Equal("paoZhuang", rex._sA.AnimationName);
		Run(1f);
		Assert.True(Heard("bridge_hit") && rex._ControlMode == Mode.PlayerControl);
		rex.StartCoroutine(rex.PlayerKick());
		// PlayerKick is expected to set its animation at once, before any Run.
		Assert.Equal("Ashiyan", rex._sA.AnimationName);
		Run(1.3f);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
		rex.StartCoroutine(rex.PlayerHappyHowl());
		Run(2f);
		// The happy howl is expected to end with control lost, so control is handed back before
		// the next move.
		Assert.True(Heard("tyrannosaurus_roar_2") && rex._PlayerState == State.Howl && rex._ControlMode == Mode.LoseControl);
		rex.StartCoroutine(rex.PlayerMeetEnemy());
		// Meeting an enemy is expected to slow the skeleton to 0.68 and return it to 1 afterward.
		Assert.Equal(0.68f, rex._sA.timeScale);
		Run(2.9f);
		Assert.True(Heard("tyrannosaurus_roar_1") && rex._sA.timeScale == 1f && rex._sA.AnimationName == "huxi");
		rex.RecoverPlayerControl();
		FingerGestures.Down(Beside(rex, 100f));
		Run(0.1f);
		FingerGestures.Up(Vector2.zero);
		rex.StartCoroutine(rex.PlayerDeshKnock());
		Run(0.1f);
		// The dash knock is expected to back off at -3 first and then charge at 8.
		Assert.Equal(-3f, rex.rigidbody2D.velocity.x);
		Run(1.5f);
		Assert.Equal(8f, rex.rigidbody2D.velocity.x);
		Run(2f);
		Assert.True(rex._ControlMode == Mode.LoseControl && rex._sA.AnimationName == "huxi");
		rex.RecoverPlayerControl();
		rex.StartCoroutine(rex.PlayerSkiing());
		Run(1.5f);
		Assert.Equal(15f, rex.rigidbody2D.velocity.x);
		Assert.True(rex.transform.Find("SnowParticle").GetComponent<ParticleSystem>().isPlaying);
		Run(2.1f);
		// Skiing is expected to end with ski_end, control back and gravityScale restored to 1.5.
		Assert.True(Heard("ski_end") && rex._ControlMode == Mode.PlayerControl && rex.rigidbody2D.gravityScale == 1.5f);
	}

	[Fact]
	public void HittingTheHeadOnlyInterruptsFreePlay()
	{
		T_RexControl rex = TRex();
		Run(0.1f);
		rex.PlayerLoseIdle();
		rex.StartCoroutine(rex.PlayerHitHead());
		// While control is lost the hit is expected to leave the state at Idle.
		Assert.Equal(State.Idle, rex._PlayerState);
		rex.RecoverPlayerControl();
		rex.StartCoroutine(rex.PlayerHitHead());
		Assert.Equal("beiza", rex._sA.AnimationName);
		Run(0.9f);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
	}
}
