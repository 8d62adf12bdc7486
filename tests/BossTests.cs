/*
 * These tests check the game's boss stages. Each test builds a level scene ahead of the game's own
 * objects: the shared stage, a boss flag from Flag, the boss parts and a "saw" tagged "damage".
 * The Boss helper then advances the host clock and walks the player into the flag. Hit sends
 * enemy_dead to one part to count as a hit. After that, each test advances time with Host.Run or
 * Host.Frames and checks which objects exist or are active, the CompNo pref and the loaded level.
 */
using System;
using UnityEngine;
using Xunit;

// The boss stages: a boss flag, its parts (Boss2) and the hits that reach BossHitKan.
public class BossTests : GameTest
{
	// The boss flag as the scene holds it; wire sets what must be in place before the rest is filled.
	static T Flag<T> (Action<T> wire, params string[] prefabs) where T : MonoBehaviour
	{
		GameObject flag = Obj ("BossFlag");
		Add<BoxCollider> (flag);
		Add<AudioSource> (flag);
		Add<loading_button> (flag);
		T b = Add<T> (flag);
		// Each name in prefabs must be a public field of T. For any other name GetField returns
		// null and SetValue then throws.
		foreach (string prefab in prefabs) typeof(T).GetField (prefab).SetValue (b, Prefab (prefab));
		// wire runs after the prefab fields are set and before Scenes.Fill, so reflection-set
		// fields such as the nine BossObj bodies are in place when Fill runs.
		if (wire != null) wire (b);
		return Scenes.Fill (b, null);
	}

	/// <summary>
	/// Every flag type built this way must have the BossDeadEff, BossDeadEf2 and BossHit fields, or
	/// the SetValue call in Flag throws.
	/// </summary>
	static T Flag<T> () where T : MonoBehaviour { return Flag<T> (null, "BossDeadEff", "BossDeadEf2", "BossHit"); }

	static void Turn (CameraMoveTurn turn)
	{
		// Both references come from "Main Camera". Turn is only called from a build after
		// Scenes.Stage has run.
		turn.Kamera = Find ("Main Camera");
		turn.SmoothFollow2D = Find ("Main Camera").GetComponent<SmoothFollow2D> ();
		Scenes.Fill (turn, null);
	}

	// A boss part as the scene holds it: a body with the part (Boss2) under it.
	static GameObject Part (string name, GameObject body, GameObject flag)
	{
		GameObject part = Obj (name, body);
		Add<BoxCollider> (part);
		// The Boss2 on each part points back at the flag object, which is where a hit on the part
		// is reported.
		Add<Boss2> (part).BossFlag = flag;
		return part;
	}

	static void Boss (string level, Action build)
	{
		// The stage comes first, then the test's own objects, then the saw. S13_five_hits relies
		// on the saw's "damage" tag when it enters snail_dead.
		Play (level, () => { Scenes.Stage (); build (); Add<BoxCollider> (Obj ("saw")).tag = "damage"; });
		Host.Run (2.1f);
		// The 2.1 seconds of running come before the player enters the flag's trigger. The
		// assertion that follows expects the flag to switch its own collider off once it is
		// entered.
		Host.Enter (Find ("BossFlag"), Player);
		Assert.False (Find ("BossFlag").collider.enabled);
	}

	/// <summary>
	/// DontRequireReceiver keeps a part with no enemy_dead handler from counting as an error.
	/// Vector3.zero is passed as the message's value.
	/// </summary>
	static void Hit (string part) { Find (part).SendMessage ("enemy_dead", Vector3.zero, SendMessageOptions.DontRequireReceiver); }

	[Fact]
	public void S13_five_hits_defeat_the_snail_and_save_progress ()
	{
		// CompNo 9 is one below level "10". The test expects it to become 10 once the boss is
		// beaten.
		PlayerPrefs.SetInt ("CompNo", 9);
		Boss ("10", () => {
			St_BossFlag2 flag = Flag<St_BossFlag2> ();
			flag.BossObj.SetActiveRecursively (false);
			GameObject dead = Obj ("snail_dead", Part ("Boss", Obj ("body", flag.BossObj), flag.gameObject));
			Add<BoxCollider> (dead);
			Add<snail_dead_collider> (dead).Boss2 = Find ("Boss").GetComponent<Boss2> ();
		});
		Assert.True (Find ("BossObj").activeInHierarchy);
		// The saw entering snail_dead is the first of five hits. It should clone the BossHit
		// prefab and switch snail_dead's collider off so it cannot land twice.
		Host.Enter (Find ("snail_dead"), Find ("saw"));
		Assert.NotNull (Find ("BossHit(Clone)"));
		Assert.False (Find ("snail_dead").collider.enabled);
		for (int i = 0; i < 3; i++) Hit ("Boss");
		Assert.Null (Find ("BossDeadEff(Clone)"));
		// One saw hit plus four enemy_dead hits make five, and only the fifth brings out both
		// death effects.
		Hit ("Boss");
		Assert.NotNull (Find ("BossDeadEff(Clone)"));
		Assert.NotNull (Find ("BossDeadEf2(Clone)"));
		Host.Frame ();
		Assert.Null (Find ("body"));
		// 9.4 seconds after the kill CompNo is still 9. By 9.5 seconds it is 10 and FadeOut is
		// active, and five frames later the menu is loaded.
		Host.Run (9.4f);
		Assert.Equal (9, PlayerPrefs.GetInt ("CompNo"));
		Host.Run (0.1f);
		Assert.True (Find ("FadeOut").activeInHierarchy);
		Assert.Equal (10, PlayerPrefs.GetInt ("CompNo"));
		Host.Frames (5);
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void S13_progress_only_below_the_level_and_never_after_game_over ()
	{
		Action build = () => {
			St_BossFlag2 flag = Flag<St_BossFlag2> ();
			// With hit_count set to 1, a single Hit finishes this boss.
			flag.hit_count = 1;
			Part ("Boss", Obj ("body"), flag.gameObject);
		};
		// CompNo 12 is already past level "10". The test expects it to stay 12, so progress is
		// only ever raised.
		PlayerPrefs.SetInt ("CompNo", 12);
		Boss ("10", build);
		Hit ("Boss");
		Host.Run (9.6f);
		Assert.Equal (12, PlayerPrefs.GetInt ("CompNo"));
		Host.Frames (5);
		Assert.Equal ("menu", Application.loadedLevelName);

		PlayerPrefs.SetInt ("CompNo", 3);
		Boss ("10", build);
		// Game over comes before the kill. The test expects neither a CompNo change nor a return
		// to the menu after 10 seconds.
		St.Stobj.SendMessage ("gameover_on2");
		Hit ("Boss");
		Host.Run (10);
		Assert.Equal (3, PlayerPrefs.GetInt ("CompNo"));
		Assert.Equal ("10", Application.loadedLevelName);
	}

	[Fact]
	public void S13_nine_parts_in_three_pits ()
	{
		PlayerPrefs.SetInt ("CompNo", 4);
		Boss ("5", () => {
			St_BossFlag1 b = Flag<St_BossFlag1> (flag => {
				for (int c = 0; c < 3; c++)
					for (int r = 1; r <= 3; r++) {
						// The nine inactive bodies are named BossObj0_1 to BossObj2_3, and each is
						// stored in the St_BossFlag1 field of the same name. The flag type must
						// declare all nine, or SetValue throws.
						GameObject body = Obj ("BossObj" + c + "_" + r, null, false);
						typeof(St_BossFlag1).GetField (body.name).SetValue (flag, body);
						Part ("Boss" + c + "_" + r, body, flag.gameObject);
					}
			}, "sphereExp1", "radi");
			foreach (GameObject g in new[] { b.ana0, b.ana1, b.ana2, b.BossDeadEff, b.FadeOut }) g.SetActiveRecursively (false);
		});
		// At 2.7 seconds after entry the pit ana2 is shown while the parts are still hidden. Two
		// seconds later the first part of pit 0 and of pit 2 are active.
		Host.Run (2.7f);
		Assert.True (Find ("ana2").activeInHierarchy);
		Assert.False (Find ("BossObj0_1").activeInHierarchy);
		Host.Run (2);
		Assert.True (Find ("BossObj0_1").activeInHierarchy && Find ("BossObj2_1").activeInHierarchy);
		// The outer loop takes row r and the inner loop takes pit c, so hits go row by row, 2.1
		// seconds apart. That is nine hits over 18.9 seconds.
		for (int r = 1; r <= 3; r++)
			for (int c = 0; c < 3; c++) {
				Hit ("Boss" + c + "_" + r);
				Host.Run (2.1f);
			}
		Assert.False (Find ("ana0").activeInHierarchy || Find ("ana1").activeInHierarchy || Find ("ana2").activeInHierarchy);
		Assert.True (Find ("BossDeadEff").activeInHierarchy);
		Assert.NotNull (Find ("radi(Clone)"));
		// Another 7.5 seconds moves CompNo from 4 to 5 for level "5".
		Host.Run (7.5f);
		Assert.Equal (5, PlayerPrefs.GetInt ("CompNo"));
		Host.Frames (5);
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void S13_blocks_break_then_the_camera_turns_and_the_boss_music_plays ()
	{
		Boss ("15", () => {
			St_BossFlag3 b = Flag<St_BossFlag3> ();
			b.BossObj.SetActiveRecursively (false);
			Add<AudioSource> (b.BGM.gameObject);
			b.BGM.enabled = false;
			Turn (b.CameraMoveTurn);
		});
		Host.Run (0.2f);
		// The touch stays in Stationary for the rest of the test.
		Host.touches.Add (new Touch (new Vector2 (300, 100), TouchPhase.Stationary));
		Host.Run (1.8f);
		Assert.NotNull (Find ("blockbreak1"));
		Host.Run (1.2f);
		// At 3.2 seconds blockbreak4 is absent and the BGM component is still off. At 5.2 seconds
		// the boss, its music and the camera turn are all on, and the player is at x 0.
		Assert.Null (Find ("blockbreak4"));
		Assert.False (Get<BGM> ("BGM").enabled);
		Host.Run (2);
		Assert.True (Find ("BossObj").activeInHierarchy);
		Assert.True (Get<AudioSource> ("BGM").isPlaying);
		Assert.True (Get<CameraMoveTurn> ("CameraMoveTurn").enabled);
		Assert.Equal (0, Player.transform.position.x);
		Host.Run (7);
		Assert.Null (Find ("info"));
	}

	[Fact]
	public void S13_last_boss_one_hit_ending_special_panel_and_menu ()
	{
		// The language must be set before the level loads. The first assertions check the Japanese
		// sprite and text on the special panel.
		Host.language = SystemLanguage.Japanese;
		Boss ("25", () => {
			St_BossFlag5 b = Flag<St_BossFlag5> ();
			GameObject flag = b.gameObject;
			foreach (GameObject g in new[] { b.BossObj, b.congratulation, b.TapNext, b.BlockCollider, b.tue, b.specialStage, b.FadeOut }) g.SetActiveRecursively (false);
			Add<AudioSource> (b.BGM.gameObject);
			b.BGM.enabled = false;
			Turn (b.CameraMoveTurn);
			Part ("Boss", Obj ("body"), flag);
			Scenes.Button<specialButton> ("specialButton", b.specialStage).GetComponent<specialButton> ().BossFlag = flag;
		});
		Assert.Equal ("SpecialJa", Get<UISprite> ("sspecial").spriteName);
		Assert.StartsWith ("スペシャルステージ", Get<UILabel> ("sspecial_txt").text);
		Host.Run (3.2f);
		Assert.True (Find ("BossObj").activeInHierarchy);
		Host.Run (4.3f);
		Assert.True (Get<AudioSource> ("BGM").isPlaying);
		Hit ("Boss");
		// After the one hit, the ending unfolds at the times checked here. The BlockCollider and
		// tue show after 12.6 seconds, congratulation 2.5 seconds later and TapNext 4 seconds
		// after that, with CompNo at 30.
		Host.Run (12.6f);
		Assert.True (Find ("BlockCollider").activeInHierarchy && Find ("tue").activeInHierarchy);
		Assert.False (Find ("congratulation").activeInHierarchy);
		Host.Run (2.5f);
		Assert.True (Find ("congratulation").activeInHierarchy);
		Host.Run (4);
		Assert.True (Find ("TapNext").activeInHierarchy);
		Assert.Equal (30, PlayerPrefs.GetInt ("CompNo"));
		// The Congratulation message swaps the ending for the special stage panel. Clicking
		// specialButton then returns to the menu.
		Find ("BossFlag").SendMessage ("Congratulation");
		Host.Run (0.2f);
		Assert.True (Find ("specialStage").activeInHierarchy);
		Assert.False (Find ("congratulation").activeInHierarchy || Find ("tue").activeInHierarchy);
		Host.Click (Find ("specialButton"));
		Host.Frames (5);
		Assert.Equal ("menu", Application.loadedLevelName);
	}
}
