/*
 * Drives the level mechanisms (head-knocked bridges, balloons, the raptor encounter, screen-edge
 * UI, ridden bridges, the ice-cake lift and the crumbling stone bridge) through contact messages,
 * touches, finger input and timed engine steps. The checks read transforms, control modes,
 * colliders and the sounds GameTest captures. Most tests build their scene with the Scene helpers
 * and then run 0.1 s before the first message, touch or finger, and only after that alternate Send
 * or Touch with Run or RunUntil. Balloons builds the balloon setup for two tests, and Ride holds
 * the boarding-and-release check that every ridden bridge shares.
 */
using UnityEngine;
using Xunit;
using static Scene;
using Mode = T_RexControl.ControlMode;

public class MechanismTests : GameTest
{
	[Fact]
	public void TheHeadInTheBackTriggerTurnsTheBridgeBackAndMovesTheBigStone()
	{
		T_RexControl rex = TRex();
		BackTrigger back = Collider("Back").AddComponent<BackTrigger>();
		back.bridgeTrigger = Collider("BridgeTrigger");
		back.bridge = Obj("Bridge");
		// The bridge starts turned 60 degrees, so the later reading of 0 shows that the knock
		// turned it back.
		back.bridge.transform.localRotation = Quaternion.Euler(0f, 0f, 60f);
		// The stone is a child of Rocks, which sits at x 5, and the assert reads localPosition, so
		// the expected (-0.25, -5, 0) is relative to Rocks.
		back.bigStone = Obj("BigStone", Obj("Rocks", null, 5f));
		Run(0.1f);
		// The head, not the body, enters the trigger; GameTest.Send delivers playerHead's
		// collider2D with the message.
		Send(back.gameObject, "OnTriggerEnter2D", rex.playerHead);
		// Both trigger colliders are expected off straight after the message, with no time run.
		Assert.False(back.collider2D.enabled || back.bridgeTrigger.collider2D.enabled);
		Assert.Equal(new Vector3(-0.25f, -5f, 0f), back.bigStone.transform.localPosition);
		// Half a second is expected to be enough for the bridge to finish turning; the angle is
		// compared to two decimals.
		Run(0.5f);
		Assert.Equal(0f, back.bridge.transform.localRotation.eulerAngles.z, 2);
	}

	/// <summary>
	/// Builds one inactive balloon group holding a kinematic balloon at height 5, a release trigger
	/// at height 2, a red sprite whose Animator is off, and a rope of three kinematic hinged links
	/// at y 0, 1 and 2. It returns the balloon and hands the BalloonMost back through the out
	/// parameter.
	/// </summary>
	static Balloon Balloons(out BalloonMost most)
	{
		most = Obj("Balloons").AddComponent<BalloonMost>();
		most.balloonShowTrigger = Collider("ShowTrigger");
		GameObject group = Obj("BalloonGroup");
		// The group starts inactive; the first balloon test expects the show trigger to bring it
		// on, and the second activates it by hand.
		group.SetActive(false);
		most.balloons = new[] { group };
		Balloon balloon = Body("Balloon", group, 0f, 5f).AddComponent<Balloon>();
		balloon.m_Trigger = Collider("Release", group, 0f, 2f);
		balloon.m_Sprite = Collider("BalloonSprite", balloon.gameObject);
		balloon.m_Sprite.AddComponent<SpriteRenderer>();
		balloon.m_Sprite.AddComponent<Animator>().enabled = false;
		balloon.balloonColor = new Color(1f, 0f, 0f, 1f);
		balloon.rope = Obj("Rope", group).AddComponent<MyRope>();
		balloon.rope.gameObject.AddComponent<LineRenderer>();
		// The tests read chains[0] and chains[2] and expect a Rigidbody2D and a HingeJoint2D on
		// them, which these three links carry.
		for (int i = 0; i < 3; i++)
			Body("Link " + i, balloon.rope.gameObject, 0f, i).AddComponent<HingeJoint2D>();
		return balloon;
	}

	[Fact]
	public void BalloonsShowForThePlayerAndOneReleasedFliesOff()
	{
		T_RexControl rex = TRex();
		Balloon balloon = Balloons(out BalloonMost most);
		Run(0.1f);
		// The show trigger is entered by the T-Rex's body, not his head.
		Send(most.balloonShowTrigger, "OnTriggerEnter2D", rex.gameObject);
		// activeSelf false means the trigger's whole object is deactivated, not just its collider.
		Assert.False(most.balloonShowTrigger.activeSelf);
		Run(0.1f);
		LineRenderer line = balloon.rope.GetComponent<LineRenderer>();
		// After one step the line renderer's third point is expected to sit on the third chain.
		Assert.Equal(balloon.rope.chains[2].position, line.GetPosition(2));
		Run(2f);
		// After 2 s the balloon is expected to be drifting sideways.
		Assert.NotEqual(0f, balloon.rigidbody2D.velocity.x);
		Send(balloon.m_Trigger, "OnTriggerEnter2D", rex.gameObject);
		// Releasing the balloon is expected to make the first rope link dynamic at once.
		Assert.False(balloon.rope.chains[0].rigidbody2D.isKinematic);
		Assert.True(Heard("balloon_fly"));
		Run(10f);
		// Assert.False on a Unity object uses its bool conversion, which is false once the object
		// is destroyed, so the balloon is expected gone within 10 s.
		Assert.False(balloon);
	}

	[Fact]
	public void AClickedBalloonBreaksAndItsRopeFades()
	{
		Balloon balloon = Balloons(out BalloonMost most);
		// No T-Rex here, so the group is activated by hand instead of through the show trigger.
		most.balloons[0].SetActive(true);
		Run(0.1f);
		Touch(balloon.gameObject);
		Assert.True(Heard("ballon_break") && balloon.rigidbody2D.isKinematic);
		// A green channel of 0 matches the red balloonColor, showing that the colour reached the
		// sprite.
		Assert.Equal(0f, balloon.m_Sprite.GetComponent<SpriteRenderer>().color.g);
		Assert.True(balloon.m_Sprite.GetComponent<Animator>().enabled);
		// The last link's hinge is expected off, so the rope comes apart.
		Assert.False(balloon.rope.chains[2].GetComponent<HingeJoint2D>().enabled);
		Run(1.2f);
		Assert.False(balloon.rope);
	}

	[Fact]
	public void TheRaptorComesMeetsTheRoaringTRexAndLeavesThenTheMeatCanBeEaten()
	{
		T_RexControl rex = TRex();
		Meat meat = Meat(12f);
		meat.m_Meat.collider2D.enabled = false;
		Velociraptor raptor = Body("Velociraptor", null, 30f).AddComponent<Velociraptor>();
		// The raptor is dynamic, sits at x 30 and starts inactive, waiting to be brought in.
		raptor.rigidbody2D.isKinematic = false;
		raptor._sA = raptor.gameObject.AddComponent<SkeletonAnimation>();
		raptor._dAnimation = new DinosaurAnimation { run = "run", howl = "howl", idle_1 = "idle" };
		raptor.gameObject.SetActive(false);
		BattleToVct battle = Collider("Battle").AddComponent<BattleToVct>();
		battle._velociraptor = raptor;
		battle._meat = meat;
		Run(0.1f);
		// The T-Rex is made to run right before he meets the battle trigger.
		FingerGestures.Down(Beside(rex, 100f));
		Run(0.2f);
		Send(battle.gameObject, "OnTriggerEnter2D", rex.gameObject);
		// The finger is lifted only after control was lost, and the run must still stop.
		FingerGestures.Up(Vector2.zero);
		Assert.Equal(Mode.LoseControl, rex._ControlMode);
		// heldAt is read right after control is lost; it is expected unchanged when the raptor
		// arrives, so the T-Rex is expected not to move in between.
		float heldAt = rex.transform.position.x;
		RunUntil(() => raptor.gameObject.activeSelf, 3.1f);
		Assert.Equal(Velociraptor.VctState.Come, raptor._VctState);
		RunUntil(() => raptor._VctState == Velociraptor.VctState.Meet, 3f);
		Assert.Equal(heldAt, rex.transform.position.x);
		// The raptor is expected to stop 8 units to the right of the held T-Rex, checked to whole
		// units.
		Assert.Equal(heldAt + 8f, raptor.transform.position.x, 0);
		Run(1.3f);
		Assert.True(rex._sA.AnimationName == "zhandouhoujiao" && Heard("tyrannosaurus_roar_1"));
		RunUntil(() => raptor._VctState == Velociraptor.VctState.Back, 2f);
		Run(1f);
		// After turning back the raptor is expected to head right, the side it came from at x 30.
		Assert.True(raptor.transform.position.x > 10f);
		RunUntil(() => !raptor.gameObject.activeSelf, 10f);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
		// Camera following and the meat's collider are both expected back once the encounter ends.
		Assert.True(Camera.main.GetComponent<FollowTarget>().isFollow && meat.m_Meat.collider2D.enabled);
		Touch(meat.m_Meat);
		// Touching the meat is expected to lead to it being eaten and destroyed within 5 s.
		RunUntil(() => !meat, 5f);
	}

	[Fact]
	public void TheBorderAndTheGuideButtonSitAtTheScreenEdgesAndTheButtonFades()
	{
		TRex();
		BorderLimit border = Obj("Border", null, 0f, 3f).AddComponent<BorderLimit>();
		// The border is checked before any Run, so its x is expected to be set as soon as the
		// component is added.
		Assert.Equal(6.667f, border.transform.position.x, 3);
		LeftGuideButton guide = Collider("LeftGuideButton").AddComponent<LeftGuideButton>();
		SpriteRenderer sprite = guide.gameObject.AddComponent<SpriteRenderer>();
		Run(0.1f);
		// Compared through ToString, so the match is only as precise as that text.
		Assert.Equal(new Vector2(-4.467f, -3f).ToString(), ((Vector2)guide.transform.position).ToString());
		guide.LeftButtonDisappear();
		Run(0.5f);
		// After fading out the button is expected to be unclickable and fully transparent.
		Assert.False(guide.collider2D.enabled || sprite.color.a > 0f);
		guide.LeftGuideButtonShow();
		Run(0.5f);
		// Showing it again is expected to restore the collider and an alpha of exactly 1.
		Assert.True(guide.collider2D.enabled && sprite.color.a == 1f);
	}

	[Fact]
	public void AHeadKnockTurnsTheBridges()
	{
		T_RexControl rex = TRex();
		Bridge_Blue blue = Collider("BlueTrigger").AddComponent<Bridge_Blue>();
		blue.bridge = Obj("BlueBridge");
		// The blue bridge starts at 90 degrees and is expected to turn to 0.
		blue.bridge.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		Bridge_Roll roll = Obj("Roll").AddComponent<Bridge_Roll>();
		roll.m_Trigger = Collider("RollTrigger");
		roll.m_bridge = new[] { Obj("Roll 1"), Obj("Roll 2") };
		roll.m_angle = new[] { 30, -45 };
		Run(0.1f);
		Send(blue.gameObject, "OnTriggerEnter2D", rex.playerHead);
		// The head knock is expected to switch the T-Rex to Knock at once, before any time runs.
		Assert.Equal(T_RexControl.MoveMode.Knock, rex._MoveMode);
		Run(1f);
		Assert.Equal(0f, blue.bridge.transform.localRotation.eulerAngles.z, 2);
		// After the knock, control is expected back with the player.
		Assert.True(Heard("handle_turn") && rex._ControlMode == Mode.PlayerControl);
		Send(roll.m_Trigger, "OnTriggerEnter2D", rex.playerHead);
		Run(1.6f);
		Assert.Equal(30f, roll.m_bridge[0].transform.localRotation.eulerAngles.z, 2);
		// The -45 given in m_angle reads back as 315 because Quaternion.eulerAngles reports angles
		// from 0 to 360.
		Assert.Equal(315f, roll.m_bridge[1].transform.localRotation.eulerAngles.z, 2);
	}

	/// <summary>
	/// The trigger takes the T-Rex on the bridge under system control and lets him off, in control,
	/// after that long, where the bridge has stopped.
	/// </summary>
	static void Ride(T_RexControl rex, GameObject trigger, string message, GameObject bridge, float seconds)
	{
		Send(trigger, message, rex.gameObject);
		// onBridge is the vertical gap between the T-Rex and the bridge at boarding; the last
		// assert expects the same gap at release, to three decimals, so he travelled with the
		// bridge.
		float onBridge = rex.transform.position.y - bridge.transform.position.y;
		Assert.Same(bridge.transform, rex.transform.parent);
		Assert.Equal(Mode.SystemControl, rex._ControlMode);
		// Runs 0.1 s less than the ride and then 0.2 s more, to bracket its length: for a 4 s ride
		// he must still be parented at 3.9 s and free, in control, at 4.1 s.
		Run(seconds - 0.1f);
		Assert.Same(bridge.transform, rex.transform.parent);
		Run(0.2f);
		Assert.Null(rex.transform.parent);
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
		Assert.Equal(onBridge, rex.transform.position.y - bridge.transform.position.y, 3);
	}

	[Fact]
	public void MovingBridgesCarryTheTRexThereAndBack()
	{
		T_RexControl rex = TRex();
		Bridge_Gear gear = Obj("Gear").AddComponent<Bridge_Gear>();
		gear.bigGear = Obj("BigGear");
		gear.smallGear = Obj("SmallGear");
		gear.smallGearb = Obj("SmallGearB");
		gear.bridge = Tweened("GearBridge");
		gear.rope = Tweened("GearRope");
		gear.leftTrigger = Collider("GearLeft");
		gear.rightTrigger = Collider("GearRight");
		Bridge_Hang hang = Obj("Hang").AddComponent<Bridge_Hang>();
		hang.smallBridge = Tweened("SmallBridge");
		hang.smallRope = Tweened("SmallRope");
		hang.sLTrigger = Collider("SmallLeft");
		hang.sRTrigger = Collider("SmallRight");
		hang.bigBridge = Tweened("BigBridge");
		hang.bigRope = Tweened("BigRope");
		hang.bigPoint = Tweened("BigPoint");
		hang.bLTrigger = Collider("BigLeft");
		hang.bRTrigger = Collider("BigRight");
		Bridge_Sliding sliding = Obj("Sliding").AddComponent<Bridge_Sliding>();
		sliding.m_Bridge = Tweened("SlidingBridge");
		sliding.leftTrigger = Collider("SlidingLeft");
		sliding.rightTrigger = Collider("SlidingRight");
		Bridge_Metal metal = Obj("Metal").AddComponent<Bridge_Metal>();
		metal.m_Bridge = Obj("MetalBridge");
		metal.upTrigger = Collider("MetalUp");
		metal.downTrigger = Collider("MetalDown");
		metal.positionY = 6f;
		metal.jumpT = new[] { Obj("JumpPad") };
		RiseandfallBridge rise = Obj("Rise").AddComponent<RiseandfallBridge>();
		rise.up_Trigger = Collider("RiseUp");
		rise.down_Trigger = Collider("RiseDown");
		rise.board = Obj("Board", rise.gameObject);
		rise.floor = Obj("Floor", rise.gameObject);
		rise.fNum = 5f;
		// The test assigns into rise.bar instead of creating it, so the array must already hold
		// eight slots.
		for (int i = 0; i < 8; i++) rise.bar[i] = Obj("Bar " + i, rise.gameObject);
		Run(0.1f);

		Ride(rex, gear.rightTrigger, "OnTriggerEnter2D", gear.bridge, 4f);
		Assert.True(gear.leftTrigger.collider2D.enabled && gear.bigGear.transform.localRotation.eulerAngles.z > 0f);
		Assert.Equal(5f, gear.bridge.transform.localPosition.y, 3);
		// Leaving the bridge is expected to send it back to y 0 within 4.1 s and stop the gear
		// loop sound.
		Send(gear.bridge, "OnTriggerExit2D", rex.gameObject);
		Run(4.1f);
		Assert.Equal(0f, gear.bridge.transform.localPosition.y, 3);
		Assert.False(App.MgrAudio.IsPlaying("small_gear_loop"));

		// The small hanging bridge is ridden there from the right trigger and back from the left,
		// 3 s each.
		Ride(rex, hang.sRTrigger, "OnTriggerEnter2D", hang.smallBridge, 3f);
		Ride(rex, hang.sLTrigger, "OnTriggerEnter2D", hang.smallBridge, 3f);
		Ride(rex, hang.bRTrigger, "OnTriggerEnter2D", hang.bigBridge, 5f);
		// The big bridge's point tween is expected to have reached y 5 along with it.
		Assert.Equal(5f, hang.bigPoint.transform.localPosition.y, 3);
		Assert.True(Heard("machine-move-end"));

		Ride(rex, sliding.rightTrigger, "OnTriggerEnter2D", sliding.m_Bridge, 3.5f);
		Ride(rex, sliding.leftTrigger, "OnTriggerEnter2D", sliding.m_Bridge, 3.5f);
		Assert.Equal(0f, sliding.m_Bridge.transform.localPosition.y, 3);

		Ride(rex, metal.upTrigger, "OnTriggerEnter2D", metal.m_Bridge, 2.5f);
		Assert.Equal(6f, metal.m_Bridge.transform.localPosition.y, 3);
		Assert.False(metal.jumpT[0].activeSelf);
		// Leaving the down trigger is expected to lower the metal bridge to 0 and reactivate the
		// jump pad hidden during the ride.
		Send(metal.downTrigger, "OnTriggerExit2D", rex.gameObject);
		Run(2.6f);
		Assert.True(metal.m_Bridge.transform.localPosition.y == 0f && metal.jumpT[0].activeSelf);

		// The rise-and-fall board reacts to OnTriggerStay2D, not Enter, so Ride sends that
		// message.
		Ride(rex, rise.up_Trigger, "OnTriggerStay2D", rise.board, 2f);
		Assert.Equal(9.5f, rise.board.transform.localPosition.y, 3);
		// The bar's angle is expected to land within a small band, not on an exact value.
		Assert.InRange(rise.bar[0].transform.rotation.eulerAngles.z, 310f, 315f);
		Ride(rex, rise.down_Trigger, "OnTriggerStay2D", rise.board, 2f);
		Assert.Equal(0f, rise.board.transform.localPosition.y, 3);
	}

	[Fact]
	public void TheIceCakeBridgeRisesOnItsSwitchAndSinksOnItsTrigger()
	{
		T_RexControl rex = TRex();
		Bridge_IceCake ice = Obj("IceCake").AddComponent<Bridge_IceCake>();
		// The switch sits at (16.3, 1), away from the T-Rex, who has to reach it before the cake
		// takes him up.
		ice.m_Switch = Collider("Switch", null, 16.3f, 1f);
		ice.m_SwitchBar = Obj("SwitchBar");
		ice.m_SwitchBar.AddComponent<TweenScale>().enabled = false;
		ice.iceCake = Obj("Cake", ice.gameObject);
		ice.downTrigger = Collider("Down");
		ice.loopTrigger = Collider("Loop");
		ice.ropes = new[] { Obj("Rope") };
		ice.otherRope = Obj("OtherRope");
		Run(0.1f);
		Touch(ice.m_Switch);
		// Waits for the T-Rex to be parented to something; the next line checks that it is the
		// cake.
		RunUntil(() => rex.transform.parent != null, 4f);
		Assert.Same(ice.iceCake.transform, rex.transform.parent);
		Run(3.1f);
		// After a further 3.1 s the cake is expected at local y 16.2, the T-Rex released and in
		// control.
		Assert.Equal(16.2f, ice.iceCake.transform.localPosition.y, 3);
		Assert.False(ice.otherRope.activeSelf);
		Assert.True(rex.transform.parent == null && rex._ControlMode == Mode.PlayerControl);
		Send(ice.downTrigger, "OnTriggerEnter2D", rex.gameObject);
		// The down trigger is expected to take control at once, without a Run.
		Assert.Equal(Mode.LoseControl, rex._ControlMode);
		Run(3.3f);
		Assert.Equal(0f, ice.iceCake.transform.localPosition.y, 3);
		// Once the cake is back at 0, the switch is expected usable again.
		Assert.True(ice.m_Switch.collider2D.enabled && rex._ControlMode == Mode.PlayerControl);
		Send(ice.loopTrigger, "OnTriggerEnter2D", rex.gameObject);
		// The loop trigger is expected to set the switch bar's angle immediately.
		Assert.Equal(80f, ice.m_SwitchBar.transform.localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void TheMacadamBridgeDropsItsStonesWhileTheTRexRunsOver()
	{
		T_RexControl rex = TRex();
		MacadamBridge bridge = Collider("Macadam").AddComponent<MacadamBridge>();
		bridge.mdStone = new Macadam[3];
		for (int i = 0; i < 3; i++)
			bridge.mdStone[i] = new Macadam { stone = Body("Stone " + i, bridge.gameObject, i) };
		GameObject terrain = Collider("Ground");
		terrain.tag = "Terrain";
		Run(0.1f);
		Send(bridge.gameObject, "OnTriggerEnter2D", rex.gameObject);
		Assert.Equal(Mode.SystemControl, rex._ControlMode);
		Run(1.1f);
		// After 1.1 s only the first stone is expected to be released, the second still held.
		Assert.False(bridge.mdStone[0].stone.rigidbody2D.isKinematic);
		Assert.True(bridge.mdStone[1].stone.rigidbody2D.isKinematic);
		Send(bridge.mdStone[0].stone, "OnTriggerEnter2D", terrain);
		Assert.False(bridge.mdStone[0].stone.activeSelf);
		Run(3.5f);
		// By the end the last stone's collider is expected to be a trigger and control back with
		// the player.
		Assert.True(bridge.mdStone[2].stone.collider2D.isTrigger && rex._ControlMode == Mode.PlayerControl);
	}
}
