/*
 * Covers the logo sequence, the level-select map and the trial level's purchase check. The tests
 * read Application.loadedLevelName (null until a level loads), played sounds and control mode
 * after timed runs. GameTest resets AppStore, so nothing is bought unless a test calls Buy and
 * Answer, and the trial tests answer while the level is holding the T-Rex.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class StartTests : GameTest
{
	static Logo LogoScene()
	{
		Logo logo = Obj("Logo").AddComponent<Logo>();
		logo.m_Logo_1 = Obj("Logo 1");
		logo.m_Logo_1.AddComponent<SkeletonAnimation>().enabled = false;
		logo.m_Logo_2 = Obj("Logo 2");
		logo.m_Logo_2.SetActive(false);
		return logo;
	}

	[Fact]
	public void LogoPlaysItsTimelineThenLoadsTitle()
	{
		Logo logo = LogoScene();
		Run(11.5f);
		Assert.Null(Application.loadedLevelName);
		Assert.True(logo.m_Logo_2.activeSelf);
		Assert.Equal(-12f, logo.m_Logo_1.transform.position.y, 3);
		// Title is expected to load between 11.5 s and 11.7 s.
		RunUntil(() => Application.loadedLevelName == "Title", 0.2f);
		foreach (string s in new[] { "fenrivex_idea", "fenrivex_end", "dino_steps_1", "tyrannosaurus_roar_2" })
			Assert.True(Heard(s), s);
	}

	[Fact]
	public void LogoSkipsOnAKeyOnlyFrom4Seconds()
	{
		LogoScene();
		Run(4f);
		// A key at 4.0 s is expected to be ignored, and one at 4.2 s to load Title within 0.1 s.
		Input.anyKeyDown = true;
		Run(0.2f);
		Assert.Null(Application.loadedLevelName);
		Input.anyKeyDown = true;
		Run(0.1f);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void MapUnpaidIsLockedAndAFlagClickLoadsItsLevel()
	{
		SelectMap map = Map();
		Run(1f);
		Assert.True(Heard("funny-story_loop9"));
		Assert.True(map.m_Mask.activeSelf && map.m_Lock[0].activeSelf);
		for (int i = 0; i < 6; i++)
			Assert.Equal(i == 2 || i == 3 ? "idle" : "lock_idle", map.passNum[i].GetComponent<HeadFlag>().headAnim.AnimationName);
		Touch(map.passNum[2]);
		// After one click every flag is expected disabled, so no second level can be picked.
		Assert.All(map.passNum, f => Assert.False(f.collider2D.enabled));
		Assert.Equal("animation3", map.passNum[2].GetComponent<HeadFlag>().buttonAnim.AnimationName);
		Run(1.1f);
		Assert.Null(Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("E_03", Application.loadedLevelName);
	}

	[Fact]
	public void MapBoughtIsUnlocked()
	{
		// The purchase is made and answered before the map is built.
		AppStore.Buy("full_game", paid => { });
		AppStore.Answer(true);
		SelectMap map = Map();
		Run(1f);
		Assert.False(map.m_Mask.activeSelf || map.m_Lock[0].activeSelf);
		Assert.All(map.passNum, f => Assert.Equal("idle", f.GetComponent<HeadFlag>().headAnim.AnimationName));
	}

	static MS_EXP TrialLevel(out T_RexControl rex)
	{
		rex = TRex();
		return Obj("MS_EXP").AddComponent<MS_EXP>();
	}

	[Fact]
	public void TrialLevelHoldsTheTRexUntilBought()
	{
		MS_EXP scene = TrialLevel(out T_RexControl rex);
		Run(3.1f);
		Assert.Equal(T_RexControl.ControlMode.LoseControl, rex._ControlMode);
		Assert.True(scene.isLock);
		// Paying is expected to release the T-Rex at once, without a Run.
		AppStore.Answer(true);
		Assert.Equal(T_RexControl.ControlMode.PlayerControl, rex._ControlMode);
		Assert.False(scene.isLock);
	}

	[Fact]
	public void TrialLevelStaysHeldWhenThePurchaseIsNotPaid()
	{
		TrialLevel(out T_RexControl rex);
		Run(0.1f);
		FingerGestures.Down(Beside(rex, 100f));
		Run(3f);
		AppStore.Answer(false);
		Run(1f);
		Assert.Equal(T_RexControl.ControlMode.LoseControl, rex._ControlMode);
		// A finger held before the unpaid answer is expected not to move him.
		Assert.Equal(0f, rex.rigidbody2D.velocity.x);
	}

	[Fact]
	public void FreeLevelNeverChecks()
	{
		// isFree is set before the first Run, so the check is expected never to run.
		TrialLevel(out T_RexControl rex).isFree = true;
		Run(3.1f);
		Assert.Equal(T_RexControl.ControlMode.PlayerControl, rex._ControlMode);
	}
}
