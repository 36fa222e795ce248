/*
 * Checks scenery, pickups and small props: clouds, camera follow, visibility culling, stars,
 * coconuts, the destination, effects, floating ice, road blocks, the rocker bar, rolling stones
 * and snowballs, rolling wood, the ski slope and the MyTween helpers. The tests send engine
 * messages such as OnBecameVisible alongside contact messages, then step time and read transforms,
 * colliders, sorting orders, control mode and sounds. Several props are expected to react only
 * once, so some tests send the same message twice and count sounds. The MyTween test needs no
 * T-Rex and traces tween values step by step.
 */
using UnityEngine;
using Xunit;
using static Scene;
using Mode = T_RexControl.ControlMode;

public class WorldTests : GameTest
{
	[Fact]
	public void ACloudDriftsAndWrapsAtItsBound()
	{
		Cloud cloud = Obj("Cloud", null, -19.9f).AddComponent<Cloud>();
		cloud.speed = 1f;
		Run(0.1f);
		// Speed 1 over 0.1 s moves the cloud from -19.9 to -20, leftward.
		Assert.Equal(-20f, cloud.transform.position.x, 3);
		Run(0.1f);
		// The next step crosses the bound and the cloud is expected to reappear near +20.
		Assert.InRange(cloud.transform.position.x, 19.9f, 20f);
	}

	[Fact]
	public void TheCameraFollowsWithItsDeviationAndStaysInsideItsBorders()
	{
		T_RexControl rex = TRex();
		FollowTarget follow = Camera.main.GetComponent<FollowTarget>();
		follow.deviation = new Vector2(2f, 1f);
		follow.borderLimit = true;
		follow.maxBorder = new Vector2(10f, 3f);
		follow.minBorder = new Vector2(-10f, -3f);
		Run(0.1f);
		// The T-Rex at the origin plus deviation (2, 1) gives the camera (2, 1), with z kept at
		// -10.
		Assert.Equal(new Vector3(2f, 1f, -10f), Camera.main.transform.position);
		rex.transform.position = new Vector3(30f, 0f, 0f);
		Run(0.1f);
		// At x 30 the target would be 32, which is clamped to maxBorder's 10.
		Assert.Equal(10f, Camera.main.transform.position.x);
		follow.isFollow = false;
		Camera.main.transform.position = new Vector3(-50f, 9f, -10f);
		Run(0.1f);
		// With following off, the camera is still expected to be clamped: (-50, 9) becomes (-10,
		// 3).
		Assert.Equal(new Vector3(-10f, 3f, -10f), Camera.main.transform.position);
	}

	[Fact]
	public void AVisibleRangeKeepsItsTargetActiveOnlyWhileVisible()
	{
		GameObject target = Obj("Target");
		VisibleRange range = Obj("Range", target).AddComponent<VisibleRange>();
		range.gameObject.AddComponent<SpriteRenderer>();
		Run(0.1f);
		Assert.False(target.activeSelf);
		// The range is expected to move under a Visible Root object and deactivate its target
		// until seen.
		Assert.Equal("Visible Root", range.transform.parent.name);
		// renderer.isVisible is set by hand to agree with each visibility message sent.
		range.renderer.isVisible = true;
		range.gameObject.SendMessage("OnBecameVisible");
		Assert.True(target.activeSelf);
		Assert.Equal("( 0 0 )   Range", range.name);
		range.renderer.isVisible = false;
		range.gameObject.SendMessage("OnBecameInvisible");
		Assert.False(target.activeSelf);
	}

	[Fact]
	public void AStarAnimatesOnceSeenAndIsPickedUpOnce()
	{
		T_RexControl rex = TRex();
		Star star = Collider("Star").AddComponent<Star>();
		Animator animator = star.gameObject.AddComponent<Animator>();
		animator.enabled = false;
		Run(0.1f);
		star.gameObject.SendMessage("OnBecameVisible");
		// Becoming visible is expected to start the star's animator.
		Assert.True(animator.enabled);
		Send(star.gameObject, "OnTriggerEnter2D", rex.playerHead);
		Assert.False(star.collider2D.enabled);
		Assert.True(Heard("coin_magic"));
		Run(1.05f);
		// Once collected the star is expected to be destroyed within 1.05 s.
		Assert.False(star);
	}

	[Fact]
	public void TheHeadUnderACoconutTreeDropsItsCoconutsOnce()
	{
		T_RexControl rex = TRex();
		CoconutTree tree = Collider("Tree").AddComponent<CoconutTree>();
		tree.cocos = new[] { Body("Coco 1", tree.gameObject), Body("Coco 2", tree.gameObject) };
		Run(0.1f);
		Send(tree.gameObject, "OnTriggerEnter2D", rex.playerHead);
		// The tree's trigger is expected to switch off after the first head, so it drops its
		// coconuts once.
		Assert.False(tree.collider2D.enabled);
		Run(1f);
		Assert.All(tree.cocos, c => Assert.True(c.transform.parent == null && !c.rigidbody2D.isKinematic));
		// One woosh sound per coconut, so two coconuts give a count of 2.
		Assert.Equal(2, Count("woosh_appear_"));
	}

	[Fact]
	public void ACoconutOnTheHeadStunsTheTRexAndOneHittingHimFliesOff()
	{
		T_RexControl rex = TRex();
		Coco coco = Body("Coco", null, 2f, 5f).AddComponent<Coco>();
		coco.gameObject.AddComponent<SpriteRenderer>();
		coco.m_Trigger = Collider("Landing", coco.gameObject);
		GameObject ground = Collider("Ground");
		ground.tag = "Terrain";
		Run(0.1f);
		Send(coco.gameObject, "OnTriggerEnter2D", rex.playerHead);
		// A hit on the head is expected to rename the coconut to CocoY and to stun the T-Rex.
		Assert.True(coco.name == "CocoY" && Heard("ball_hit"));
		Assert.Equal("beiza", rex._sA.AnimationName);
		Send(coco.m_Trigger, "OnTriggerEnter2D", ground);
		Assert.True(Heard("fall_down"));
		Send(coco.gameObject, "OnCollisionEnter2D", rex.gameObject);
		// A coconut hitting the T-Rex's body is expected to lose both colliders and be drawn at
		// sorting order 150.
		Assert.False(coco.collider2D.enabled || coco.m_Trigger.activeSelf);
		Assert.Equal(150, coco.GetComponent<SpriteRenderer>().sortingOrder);
		Run(3.05f);
		// It is then expected to be deactivated within 3.05 s.
		Assert.False(coco.gameObject.activeSelf);
	}

	[Fact]
	public void TheDestinationRunsTheTRexHomeAndLoadsTitle()
	{
		T_RexControl rex = TRex();
		Destination end = Obj("Destination").AddComponent<Destination>();
		end.leftTrigger = Collider("Left");
		end.rightTrigger = Collider("Right");
		Run(0.1f);
		Assert.True(App.MgrAudio.IsPlaying("156_loop15_funny-story_0025"));
		Send(end.leftTrigger, "OnTriggerEnter2D", rex.gameObject);
		Run(0.1f);
		Assert.True(rex._ControlMode == Mode.SystemControl && rex.rigidbody2D.velocity.x == 7f);
		// The left trigger is expected to swap the level loop for another track and run the T-Rex
		// at 7 under system control.
		Assert.True(App.MgrAudio.IsPlaying("loop2_funny-story") && !App.MgrAudio.IsPlaying("156_loop15_funny-story_0025"));
		Send(end.rightTrigger, "OnTriggerEnter2D", rex.gameObject);
		Assert.Equal("shenglihoujiao", rex._sA.AnimationName);
		Run(2.3f);
		// After the victory animation he is expected to be moving again by 2.3 s, and Title to
		// load 4.0 to 4.2 s after the right trigger.
		Assert.Equal(T_RexControl.PlayerState.Moving, rex._PlayerState);
		Run(1.7f);
		Assert.Null(Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void FireworksAndBubblesGoOffOnThePlayer()
	{
		T_RexControl rex = TRex();
		Fireworks fireworks = Collider("Fireworks").AddComponent<Fireworks>();
		fireworks._particle = Obj("Sparks").AddComponent<ParticleSystem>();
		POP bubble = Collider("Bubble").AddComponent<POP>();
		bubble.pop = Obj("Pop");
		bubble.pop.AddComponent<Animator>().enabled = false;
		Run(0.1f);
		Send(fireworks.gameObject, "OnTriggerEnter2D", rex.gameObject);
		Assert.True(fireworks._particle.isPlaying && Heard("fireworks_"));
		Send(bubble.gameObject, "OnTriggerEnter2D", rex.playerHead);
		Assert.False(bubble.collider2D.enabled);
		Assert.True(bubble.pop.GetComponent<Animator>().enabled && Heard("big_bubble_pop"));
	}

	[Fact]
	public void FloatingIceSinksUnderThePlayerAndComesBackWhenHeLeaves()
	{
		T_RexControl rex = TRex();
		FloatingIce ice = Collider("Ice").AddComponent<FloatingIce>();
		ice.obj = Body("IceBlock", Obj("Water"), 3f, 1f);
		Run(0.1f);
		Send(ice.gameObject, "OnCollisionEnter2D", rex.gameObject);
		// Standing on the ice is expected to make its block dynamic.
		Assert.False(ice.obj.rigidbody2D.isKinematic);
		Assert.True(Heard("into_water"));
		// The sink is simulated by setting a velocity by hand; leaving is expected to make the
		// block kinematic again at its start, local (3, 1, 0).
		ice.obj.rigidbody2D.velocity = new Vector2(0f, -1f);
		Run(0.5f);
		Send(ice.gameObject, "OnCollisionExit2D", rex.gameObject);
		Assert.True(ice.obj.rigidbody2D.isKinematic);
		Assert.Equal(new Vector3(3f, 1f, 0f), ice.obj.transform.localPosition);
	}

	[Fact]
	public void ARoadBlockIsNudgedFirstThenKnockedAway()
	{
		T_RexControl rex = TRex();
		RoadBlock block = Body("Block", null, 3f).AddComponent<RoadBlock>();
		block.rigidbody2D.isKinematic = false;
		block.gameObject.AddComponent<SpriteRenderer>();
		Run(0.1f);
		rex.rigidbody2D.velocity = new Vector2(-5f, 0f);
		Send(block.gameObject, "OnCollisionEnter2D", rex.gameObject);
		// With the T-Rex moving at -5, the first hit is expected to throw the block to (-2, 3) but
		// leave its collider on.
		Assert.Equal(new Vector2(-2f, 3f).ToString(), block.rigidbody2D.velocity.ToString());
		Assert.True(block.collider2D.enabled);
		Send(block.gameObject, "OnCollisionEnter2D", rex.gameObject);
		// The second hit is expected to knock it away: collider off, drawn at 150, destroyed
		// within 3.05 s.
		Assert.False(block.collider2D.enabled);
		Assert.Equal(150, block.GetComponent<SpriteRenderer>().sortingOrder);
		Run(3.05f);
		Assert.False(block);
	}

	[Fact]
	public void TheRockerBarTiltsTowardTheWayThePlayerLeftFasterTheFirstTime()
	{
		T_RexControl rex = TRex();
		RockerBar rocker = Collider("Rocker").AddComponent<RockerBar>();
		rocker.m_bar = Obj("Bar");
		Run(0.1f);
		rex.rigidbody2D.velocity = new Vector2(7f, 0f);
		Send(rocker.gameObject, "OnTriggerExit2D", rex.gameObject);
		Run(0.1f);
		// Leaving at +7 is expected to tilt the bar to 60 within 0.1 s.
		Assert.Equal(60f, rocker.m_bar.transform.localRotation.eulerAngles.z, 2);
		rex.rigidbody2D.velocity = Vector2.zero;
		Send(rocker.gameObject, "OnTriggerExit2D", rex.gameObject);
		Run(0.1f);
		// Leaving again at rest is expected to turn it toward 120 more slowly: partway after 0.1
		// s, there after 0.2 s.
		Assert.InRange(rocker.m_bar.transform.localRotation.eulerAngles.z, 61f, 119f);
		Run(0.1f);
		Assert.Equal(120f, rocker.m_bar.transform.localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void StonesAndSnowballsSoundOnceOnLandingAndSnowballsGrowAsTheyRoll()
	{
		RollStone stone = Body("RollStone").AddComponent<RollStone>();
		stone.gameObject.AddComponent<SpriteRenderer>();
		Snowball ball = Body("Snowball").AddComponent<Snowball>();
		GameObject di = Collider("Di"), water = Collider("Lava");
		water.tag = "Water";
		Run(0.1f);
		Send(stone.gameObject, "OnCollisionEnter2D", di);
		// Each landing message is sent twice, and each sound is expected once.
		Send(stone.gameObject, "OnCollisionEnter2D", di);
		Send(ball.gameObject, "OnTriggerEnter2D", di);
		Send(ball.gameObject, "OnTriggerEnter2D", di);
		Assert.Equal(1, Count("rolling_stone_down"));
		Assert.Equal(1, Count("snow_ball_impact"));
		// The Lava object carries the Water tag; the stone is expected to drop to sorting order 19
		// and play the hot-water sound.
		Send(stone.gameObject, "OnTriggerEnter2D", water);
		Assert.True(stone.GetComponent<SpriteRenderer>().sortingOrder == 19 && Heard("into_hot_water"));
		ball.transform.position = new Vector3(10f, 0f, 0f);
		Run(0.1f);
		// At x 10 the snowball is expected still at scale 1, and at x 30 grown to 1.2.
		Assert.Equal(1f, ball.transform.localScale.x, 3);
		ball.transform.position = new Vector3(20f, 0f, 0f);
		Run(0.1f);
		ball.transform.position = new Vector3(30f, 0f, 0f);
		Run(0.1f);
		Assert.Equal(1.2f, ball.transform.localScale.x, 3);
	}

	[Fact]
	public void RollingWoodMakesTheTRexJumpThenKickTheLogsAway()
	{
		T_RexControl rex = TRex();
		RollWood roll = Obj("RollWood").AddComponent<RollWood>();
		roll.jumpTrigger = Collider("Jump");
		roll.kickTrigger = Collider("Kick");
		roll.wood = new[] { Body("Log 1"), Body("Log 2"), Body("Log 3") };
		foreach (GameObject log in roll.wood) log.AddComponent<SpriteRenderer>();
		Run(0.1f);
		Send(roll.jumpTrigger, "OnTriggerEnter2D", rex.gameObject);
		Run(0.25f);
		// The jump trigger is expected to launch him at (10, 13) within 0.25 s.
		Assert.Equal(new Vector2(10f, 13f).ToString(), rex.rigidbody2D.velocity.ToString());
		Run(1.2f);
		Send(roll.kickTrigger, "OnTriggerEnter2D", rex.gameObject);
		Assert.Equal("Ashiyan", rex._sA.AnimationName);
		Run(0.9f);
		// The kick is expected to crash the logs and make them dynamic.
		Assert.True(Heard("wood_crash_3") && !roll.wood[0].rigidbody2D.isKinematic);
		Run(2.5f);
		Assert.True(roll.wood[2].GetComponent<SpriteRenderer>().color.a < 1f);
		Run(0.5f);
		// The logs are expected to fade and then be destroyed, with control back.
		Assert.All(roll.wood, log => Assert.False(log));
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
	}

	[Fact]
	public void TheSkiSlopeStartsSkiingSwapsItsTriggersAndResetsAtTheEnd()
	{
		T_RexControl rex = TRex();
		Ski ski = Collider("Ski").AddComponent<Ski>();
		ski.haveTrigger = Collider("Have");
		ski.noneTrigger = Collider("None");
		ski.endTrigger = Collider("End");
		ski.terrain = Collider("Slope");
		Run(0.1f);
		Send(ski.gameObject, "OnTriggerEnter2D", rex.gameObject);
		// Entering the slope is expected to disable its own trigger, arm the end trigger and set
		// the state to Ski.
		Assert.True(!ski.collider2D.enabled && ski.endTrigger.collider2D.enabled && rex._PlayerState == T_RexControl.PlayerState.Ski);
		Send(ski.haveTrigger, "OnTriggerEnter2D", rex.gameObject);
		Assert.False(ski.haveTrigger.collider2D.enabled || ski.terrain.collider2D.isTrigger);
		Send(ski.noneTrigger, "OnTriggerEnter2D", rex.gameObject);
		// The have and none triggers switch the slope between solid and trigger, each disabling
		// itself and re-enabling the other.
		Assert.True(ski.haveTrigger.collider2D.enabled && ski.terrain.collider2D.isTrigger && !ski.noneTrigger.collider2D.enabled);
		Send(ski.endTrigger, "OnTriggerEnter2D", rex.gameObject);
		// The end trigger is expected to re-arm the start and disarm itself.
		Assert.True(ski.collider2D.enabled && !ski.endTrigger.collider2D.enabled);
	}

	[Fact]
	public void MyTweenStartsFromTheCurrentValueAfterItsDelayAndSnapsWithNoDuration()
	{
		GameObject thing = Obj("Thing", null, 1f, 1f);
		SpriteRenderer sprite = thing.AddComponent<SpriteRenderer>();
		// A 1 s move from x 1 to 3 after a 0.3 s delay: still 1 at 0.3 s, halfway at 2 after 0.5 s
		// more.
		MyTween.PositionPlay(thing, 1f, new Vector3(3f, 1f, 0f), UITweener.Method.Linear, UITweener.Style.Once, 0.3f);
		Run(0.3f);
		Assert.Equal(1f, thing.transform.localPosition.x);
		Run(0.5f);
		Assert.Equal(2f, thing.transform.localPosition.x, 3);
		// A new move with no delay starts from the current 2 toward 4, so after 0.2 s it reads 2 +
		// 0.2 × 2 = 2.4.
		MyTween.PositionPlay(thing, 1f, new Vector3(4f, 1f, 0f), UITweener.Method.Linear);
		Run(0.2f);
		Assert.Equal(2.4f, thing.transform.localPosition.x, 3);
		// With zero duration the tween is expected to end disabled and its value applied at once.
		TweenScale scale = MyTween.ScalePlay(thing, 0f, Vector3.one * 2f, UITweener.Method.Linear);
		Assert.False(scale.enabled);
		Assert.Equal(2f, thing.transform.localScale.x);
		MyTween.RotationPlay(thing, 0f, Quaternion.Euler(0f, 0f, 45f), UITweener.Method.EaseInOut);
		Assert.Equal(45f, thing.transform.localRotation.eulerAngles.z, 2);
		// AlphaPlay with zero duration is expected to set the sprite's alpha straight to 0.5.
		MyTween.AlphaPlay(thing, 0f, 0.5f, UITweener.Method.Linear);
		Assert.Equal(0.5f, sprite.color.a);
	}
}
