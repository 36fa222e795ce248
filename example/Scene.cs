// The host's part that Unity and the scene files would do: builds the objects that the game's
// scenes hold and delivers touches. The example and the tests build their scenes with it.
using System;
using UnityEngine;

public static class Scene
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static GameObject Collider(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<Collider2D>();
		return go;
	}

	/// <summary>The T-Rex at x on the ground, and the main camera following him.</summary>
	public static T_RexControl TRex(float x = 0f)
	{
		GameObject go = Collider("T-Rex", null, x);
		go.tag = "Player";
		go.AddComponent<Rigidbody2D>();
		T_RexControl rex = go.AddComponent<T_RexControl>();
		rex._sA = go.AddComponent<SkeletonAnimation>();
		Obj("EatParticle", Obj("EatPosition", go, 2.5f, 1f)).AddComponent<ParticleSystem>();
		rex.playerHead = Collider("HeadTrigger", go, 2f, 1.5f);
		rex.playerHead.tag = "PlayerHead";
		rex.playerHand = Collider("Hand", go, 2f, 0f);
		rex.playerHand.collider2D.enabled = false;
		Obj("SnowParticle", go).AddComponent<ParticleSystem>();
		Obj("FootParticle", go).AddComponent<ParticleSystem>();
		Obj("RopePosition", go, 2.5f, 1.5f);
		Obj("bone33", go, 2.5f, 1.5f);
		GameObject cam = Obj("Main Camera", null, x);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(x, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<FollowTarget>().target = go.transform;
		return rex;
	}

	public static Meat Meat(float x)
	{
		Meat meat = Obj("Meat", null, x).AddComponent<Meat>();
		meat.m_Meat = Collider("MeatSprite", meat.gameObject);
		meat.m_Meat.tag = "PressGameObject";
		meat.m_Meat.AddComponent<SpriteRenderer>();
		meat.m_Meat.AddComponent<TweenPosition>().enabled = false;
		meat.m_Meat.AddComponent<TweenScale>().enabled = false;
		return meat;
	}

	/// <summary>The level-select map: six flags, their locks and the mask, and the scene script.</summary>
	public static SelectMap Map()
	{
		SelectMap map = Obj("SelectMap").AddComponent<SelectMap>();
		map.passNum = new GameObject[6];
		map.m_Lock = new GameObject[4];
		for (int i = 0; i < 6; i++)
		{
			HeadFlag flag = Collider("Flag " + (i + 1), map.gameObject, i * 3f).AddComponent<HeadFlag>();
			flag.headAnim = Obj("Head", flag.gameObject).AddComponent<SkeletonAnimation>();
			flag.headAnim.enabled = false;
			flag.buttonAnim = Obj("Button", flag.gameObject).AddComponent<SkeletonAnimation>();
			flag.showTween = flag.headAnim.gameObject.AddComponent<TweenScale>();
			flag.showTween.to = Vector3.one;
			flag.showTween.enabled = false;
			flag.idleName = new[] { "idle", "idle_2", "howl" };
			flag.lockIdleName = new[] { "lock_idle", "lock_idle_2" };
			flag.howlVoice = new[] { "dinosaur_oh_1" };
			map.passNum[i] = flag.gameObject;
		}
		for (int i = 0; i < 4; i++)
			(map.m_Lock[i] = Obj("Lock " + (i + 1), map.gameObject)).SetActive(false);
		(map.m_Mask = Obj("Mask", map.gameObject)).SetActive(false);
		Obj("MS_SelectMap").AddComponent<MS_SelectMap>()._selectMap = map;
		return map;
	}

	/// <summary>A finger that goes down on the object and comes up again.</summary>
	public static void Touch(GameObject go)
	{
		Vector2 p = Camera.main ? Camera.main.WorldToScreenPoint(go.transform.position) : Vector3.zero;
		FingerGestures.Down(p, go);
		FingerGestures.Up(p);
	}

	/// <summary>The screen position that far right (negative: left) of the object.</summary>
	public static Vector2 Beside(Component c, float pixels)
	{
		return Camera.main.WorldToScreenPoint(c.transform.position) + new Vector3(pixels, 0f, 0f);
	}

	/// <summary>Runs frames until the condition holds; fails after max seconds.</summary>
	public static void RunUntil(Func<bool> done, float max)
	{
		for (float t = 0f; !done(); t += Time.deltaTime)
		{
			if (t > max) throw new TimeoutException("not reached in " + max + " s");
			Engine.Frame();
		}
	}
}
