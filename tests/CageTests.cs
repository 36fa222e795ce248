/*
 * Builds small cage scenes around a T-Rex, a caged dinosaur and a switch or trigger, drives them
 * frame by frame on game time, and checks that each cage kind opens and frees its dinosaur. The
 * fields of a cage script are set after AddComponent, whose Awake has already run, and before the
 * first Run, in which Start runs. AssertFreed holds the ending the cage tests share: the run
 * animation, the dinosaur destroyed, the camera following, the roar and player control back.
 */
using UnityEngine;
using Xunit;
using static Scene;
using Mode = T_RexControl.ControlMode;

public class CageTests : GameTest
{
	/// <summary>The end of every cage: the dinosaur has run and is gone, the camera follows again, the T-Rex has howled and has control.</summary>
	void AssertFreed(T_RexControl rex, DinosaurAI dino, float within)
	{
		// The dinosaur must reach its run animation within the given seconds and then be destroyed
		// within 6 more; a destroyed object compares as null, so !dino turns true.
		RunUntil(() => dino._sA.AnimationName == "run", within);
		RunUntil(() => !dino, 6f);
		Assert.True(Camera.main.GetComponent<FollowTarget>().isFollow && Heard("tyrannosaurus_roar_2"));
		Assert.Equal(Mode.PlayerControl, rex._ControlMode);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(501)]
	public void ASwitchCageOpensOnItsSwitchAndFreesItsDinosaur(int id)
	{
		T_RexControl rex = TRex();
		GameObject cage = Obj("Cage", null, 20f), door = Body("Door", cage), button = Collider("Switch", null, 16.3f, 1f);
		DinosaurAI dino = Dino(20f);
		if (id == 1)
		{
			Cage_PurpleOrCyan purple = cage.AddComponent<Cage_PurpleOrCyan>();
			purple.m_Switch = button;
			purple.m_SwitchBar = Obj("Bar");
			purple.cage = Obj("CageBody", cage);
			purple.door = door;
			purple._dinosaurAI = dino;
		}
		else
		{
			Cage_Yellow yellow = cage.AddComponent<Cage_Yellow>();
			yellow.m_Switch = button;
			yellow.m_SwitchBar = Obj("Bar");
			yellow.door = door;
			yellow._dinosaurAI = dino;
			yellow.lockTween_1 = Tweened("Lock 1").GetComponent<TweenPosition>();
			yellow.lockTween_2 = Tweened("Lock 2").GetComponent<TweenPosition>();
		}
		// 0.1 s at 0.02 s per frame is 5 frames, enough for every Start to run before the switch
		// is touched.
		Run(0.1f);
		Touch(button);
		Assert.Equal(T_RexControl.PlayerState.OpenSwitch, rex._PlayerState);
		AssertFreed(rex, dino, 8f);
		Assert.False(door.rigidbody2D.isKinematic);
		// The purple cage checks where its body ends up (local y -1.95); the yellow one checks
		// that its first lock has moved to local y 5.
		if (id == 1) Assert.Equal(-1.95f, cage.transform.Find("CageBody").localPosition.y, 3);
		else Assert.Equal(5f, GameObject.Find("Lock 1").transform.localPosition.y, 3);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	[InlineData(602)]
	[InlineData(604)]
	public void TheDoorAndHoistCagesOpenOnTheirSwitchAndFreeTheirDinosaur(int id)
	{
		T_RexControl rex = TRex();
		GameObject cage = Obj("Cage", null, 20f), door = Body("Door", cage), board = Obj("Board", cage);
		GameObject button = Collider("Switch", null, 16.3f, 1f), lever = Obj("Lever");
		DinosaurAI dino = Dino(20f);
		Hoist hoist = null;
		if (id < 600)
		{
			// Cage_LightBlue is set up through a Cage_Orange variable, so it must derive from it;
			// likewise Cage_HoistIce from Cage_Hoist, which itself derives from Hoist.
			Cage_Orange orange = id == 0 ? cage.AddComponent<Cage_Orange>() : cage.AddComponent<Cage_LightBlue>();
			orange.m_Switch = button;
			orange.m_SwitchBar = lever;
			orange.door = door;
			orange._dinosaurAI = dino;
		}
		else
		{
			Cage_Hoist lift = id == 602 ? cage.AddComponent<Cage_Hoist>() : cage.AddComponent<Cage_HoistIce>();
			lift.m_Switch = button;
			lift.m_SwitchBar = lever;
			lift._dinosaurAI = dino;
			hoist = lift;
			hoist.board = board;
			hoist.downBoard = Obj("DownBoard", cage);
			hoist.fNum = 10f;
			hoist.bar = new[] { Obj("Bar 0", cage), Obj("Bar 1", cage) };
		}
		Run(0.1f);
		// While the T-Rex is idle without control, touching the switch must neither click nor
		// start the switch state; only after RecoverPlayerControl does the second touch pull the
		// lever.
		rex.PlayerLoseIdle();
		Touch(button);
		Assert.False(Heard("click_touch_cartoon") || rex._PlayerState == T_RexControl.PlayerState.OpenSwitch);
		rex.RecoverPlayerControl();
		Touch(button);
		RunUntil(() => rex._sA.AnimationName == "ladongyaogan1", 3f);
		// The lever animation leaves the T-Rex at x 10, checked to two decimals.
		Assert.Equal(10f, rex.transform.position.x, 2);
		Run(4f);
		// Four seconds after the pull, a door cage has let its door fall free, while a hoist has
		// raised its board above 1 and turned its second bar past 10 degrees.
		if (hoist == null) Assert.False(door.rigidbody2D.isKinematic);
		else Assert.True(board.transform.localPosition.y > 1f && hoist.bar[1].transform.rotation.eulerAngles.z > 10f);
		AssertFreed(rex, dino, 5f);
		// Door cages leave the board untouched at 0; hoists end with it at local y 5.
		Assert.Equal(hoist == null ? 0f : 5f, board.transform.localPosition.y, 3);
	}

	[Fact]
	public void TheRolledStoneBreaksTheWoodCage()
	{
		T_RexControl rex = TRex();
		Cage_Wood wood = Obj("WoodCage", null, 20f).AddComponent<Cage_Wood>();
		wood.m_Trigger = Collider("StoneTrigger", null, 10f);
		wood.stone = Body("Stone", null, 8f);
		wood.stone.tag = "Stone";
		wood._dinosaurAI = Dino(20f);
		wood.cageDoor_1 = Collider("Door 1");
		wood.cageWood_1 = Collider("Wood 1");
		wood.cageWood_2 = Collider("Wood 2");
		wood.cageDoor_2 = Collider("Door 2");
		wood.door_1 = new[] { Body("D1a"), Body("D1b") };
		wood.wood_1 = new[] { Body("W1a"), Body("W1b") };
		wood.wood_2 = new[] { Body("W2a"), Body("W2b") };
		wood.door_2 = new[] { Body("D2a"), Body("D2b") };
		Run(0.1f);
		// One trigger by the stone takes control from the T-Rex and turns off its hand collider.
		Send(wood.m_Trigger, "OnTriggerEnter2D", wood.stone);
		Assert.False(rex._ControlMode == Mode.PlayerControl || rex.playerHand.collider2D.enabled);
		// Each of the four parts is hit once, and Count("wood_crash_") must reach 4, one per hit.
		foreach (GameObject part in new[] { wood.cageDoor_1, wood.cageWood_1, wood.cageWood_2, wood.cageDoor_2 })
			Send(part, "OnTriggerEnter2D", wood.stone);
		Assert.True(wood.door_1[1].rigidbody2D.velocity.y > 0f && wood.wood_2[1].rigidbody2D.angularVelocity < 0f);
		Assert.Equal(4, Count("wood_crash_"));
		Run(2f);
		// 336 is -24 degrees, since eulerAngles wraps negative angles into [0, 360).
		Assert.Equal(336f, wood.wood_1[1].transform.localRotation.eulerAngles.z, 2);
		// After the break the stone loses its tag, moves to layer 21 and slows with drag 5.
		Assert.True(wood.stone.tag == "Untagged" && wood.stone.layer == 21 && wood.stone.rigidbody2D.drag == 5f);
		AssertFreed(rex, wood._dinosaurAI, 4f);
	}

	[Fact]
	public void ADinosaurIdlesNearTheTRexHowlsWhileHeIsInRangeAndRunsOffWhenFreed()
	{
		T_RexControl rex = TRex();
		DinosaurAI dino = Dino(20f);
		dino.howlDelay = 0.3f;
		// The cage parent lets the test check later that Escape unparents the dinosaur.
		dino.transform.SetParent(Obj("Cage").transform);
		Run(0.1f);
		Send(dino.showSpineTrigger, "OnTriggerEnter2D", rex.gameObject);
		Run(0.1f);
		Assert.False(dino.showSpineTrigger.activeSelf);
		Assert.True(dino._sA.enabled && dino._sA.AnimationName.StartsWith("idle"));
		Send(dino.howlTrigger, "OnTriggerEnter2D", rex.gameObject);
		// 0.4 s is 20 frames, past the 0.3 s howl delay.
		Run(0.4f);
		Assert.True(dino._sA.AnimationName == "howl" && Heard("dinosaur_oh_2"));
		Send(dino.howlTrigger, "OnTriggerExit2D", rex.gameObject);
		// Once the T-Rex has left the howl trigger, 7 more seconds bring no second howl sound.
		Run(7f);
		Assert.Equal(1, Count("dinosaur_oh_2"));
		dino.HappyHowl();
		Assert.True(dino.m_Particle.isPlaying && Heard("milestone_1"));
		dino.Escape();
		Run(0.1f);
		Assert.Null(dino.transform.parent);
		// A ground dinosaur escapes at 4 along x.
		Assert.Equal(4f, dino.rigidbody2D.velocity.x);
	}

	[Fact]
	public void APterosaurFliesOffAgainstItsFacing()
	{
		DinosaurAI dino = Dino(0f);
		dino._dinosaurKind = DinosaurAI.DinosaurKind.Pterosauria;
		Run(0.1f);
		dino.Escape();
		Run(0.1f);
		// The velocities are compared as text with two decimals, so float error below that does
		// not fail; (-3, 2) after the first 0.1 s grows to (-5, 4) 0.6 s later.
		Assert.Equal(new Vector2(-3f, 2f).ToString(), dino.rigidbody2D.velocity.ToString());
		Run(0.6f);
		Assert.Equal(new Vector2(-5f, 4f).ToString(), dino.rigidbody2D.velocity.ToString());
		Assert.True(dino._sA.AnimationName == "run" && App.MgrAudio.IsPlaying("petrosaurs_wing_loop"));
		Run(3f);
		// Three seconds on, the wing loop has stopped.
		Assert.False(App.MgrAudio.IsPlaying("petrosaurs_wing_loop"));
	}
}
