/*
 * Tests for the side-scrolling stages, run through a scripted host that stands in for frames,
 * touches, button presses, trigger entries and scene loads. Most tests load a level with Stage,
 * which builds the stage scene plus any extra objects, then drive it by adding touches, sending
 * messages and advancing time with Run or Frames. They then check transforms, components, labels
 * and the host log. Stage must come before any Find or Get. Free must run before held touches can
 * move the player, because the start of a stage holds the player still for about two seconds.
 */
using System;
using UnityEngine;
using Xunit;

// The side-scrolling stages, from the stage scene that the start loads.
public class StageTests : GameTest
{
	/// <summary>
	/// Stationary touches at screen x 300 and x 50, both at y 100; S2 shows the first steers the
	/// player right and the second left, while a touch at x 300 but y 400 stops the player.
	/// </summary>
	static readonly Touch right = new Touch (new Vector2 (300, 100), TouchPhase.Stationary);
	static readonly Touch left = new Touch (new Vector2 (50, 100), TouchPhase.Stationary);

	/// <summary>
	/// The setup handed to Play builds the stage scene and then runs extra, so objects made in
	/// extra already exist when the scene starts; the one frame afterwards lets the start code run
	/// before anything is asserted.
	/// </summary>
	static void Stage (string name, Action extra = null)
	{
		Play (name, () => { Scenes.Stage (); if (extra != null) extra (); });
		Host.Frame ();
	}

	/// <summary>
	/// S1 shows the player still at x 0 after 1.9 s with a touch held and moving after 2.2 s, so
	/// 2.1 s is enough to clear the hold at the start.
	/// </summary>
	static void Free () { Host.Run (2.1f); }
	static float X { get { return Player.transform.position.x; } }

	[Fact]
	public void S1_stage_start_label_statics_and_two_second_hold ()
	{
		// Set to 5 so the check below shows that starting the stage resets it to 0.
		St.St_GoldInt = 5;
		Stage ("28");
		Assert.Equal ("STAGE SP-3", Get<UILabel> ("StageLabel").text);
		Assert.Equal ("Situdo_eu", Get<UISprite> ("SitudoImg").spriteName);
		Assert.Equal ("Earned gold", Get<UILabel> ("GoldIntLabel").text);
		Assert.Equal (0, St.St_GoldInt);
		Assert.Equal (6, St.CoinKakuritu[39]);
		Assert.Same (Player, St._player);
		Assert.True (Find ("SitudoObj").activeInHierarchy);
		// The held touch hides SitudoObj within 0.1 s, yet the player stays at 0 until between 1.9
		// and 2.2 s have passed.
		Host.touches.Add (right);
		Host.Run (0.1f);
		Assert.False (Find ("SitudoObj").activeInHierarchy);
		Host.Run (1.8f);
		Assert.Equal (0, X);
		Host.Run (0.3f);
		Assert.True (X > 0);
		// ani_start still exists at 4.9 s and is gone by 5.1 s.
		Host.Run (2.7f);
		Assert.NotNull (Find ("ani_start"));
		Host.Run (0.2f);
		Assert.Null (Find ("ani_start"));
		// After switching to Korean, the labels come out localized and stage "5" leaves the
		// SitudoImg sprite name empty.
		Host.language = SystemLanguage.Korean;
		Stage ("5");
		Assert.Equal ("STAGE 1-BOSS", Get<UILabel> ("StageLabel").text);
		Assert.Equal ("", Get<UISprite> ("SitudoImg").spriteName);
		Assert.Equal ("획득한 골드", Get<UILabel> ("GoldIntLabel").text);
	}

	[Fact]
	public void S2_touches_steer_ramp_turn_and_stop ()
	{
		Stage ("1");
		Probe probe = Add<Probe> (Find ("St"));
		Free ();
		// The player moves less in the first frame than in later ones: after one frame x is step1,
		// and twelve more frames cover more than twelve times that, so the speed ramps up instead
		// of staying constant.
		Host.touches.Add (right);
		Host.Frame ();
		float step1 = X;
		Host.Frames (12);
		Assert.True (Get<ParticleSystem> ("run").enableEmission);
		Assert.Equal (new[] { "PlayerRun_BGM1" }, probe.got);
		Assert.True (X - step1 > 12 * step1);
		Assert.Equal (141 / 255f, Control.M_right.color.r);
		Assert.Equal (1f, Get<Animator> ("animator").GetFloat ("movex"), 3);
		Assert.Equal (0, Player.transform.eulerAngles.y);
		// Forty frames of a left touch turn the player to 180 degrees and then move it toward
		// smaller x.
		Host.touches[0] = left;
		Host.Frames (40);
		Assert.Equal (180, Player.transform.eulerAngles.y, 2);
		float x = X;
		Host.Frame ();
		Assert.True (X < x);
		// The high touch stops the player within 20 frames and turns the run particles off.
		Host.touches[0] = new Touch (new Vector2 (300, 400), TouchPhase.Stationary);
		Host.Frames (20);
		x = X;
		Host.Frame ();
		Assert.Equal (x, X);
		Assert.False (Get<ParticleSystem> ("run").enableEmission);
		// With MoveStopKan sent with true, a held right touch leaves x unchanged for ten frames.
		St.Stobj.SendMessage ("MoveStopKan", true);
		Host.touches[0] = right;
		Host.Frames (10);
		Assert.Equal (x, X);

		// A second's walk, the camera's follow and a jump's rise cover the same ground at 100 and 25
		// frames a second as at 50.
		float[] frame = { 0.02f, 0.01f, 0.04f }, walked = new float[3], rose = new float[3], followed = new float[3];
		// Frame times of 0.02, 0.01 and 0.04 s give 50, 100 and 25 frames a second. Each pass
		// clears the touches and reloads the stage, so no touch from before stays in the list
		// beside the new one.
		for (int i = 0; i < 3; i++) {
			Host.frameTime = frame[i];
			Host.touches.Clear ();
			Stage ("1");
			Free ();
			Host.touches.Add (right);
			Host.Run (1);
			walked[i] = X;
			followed[i] = Find ("Main Camera").transform.position.x;
			// Sets the jump flag directly instead of pressing the button.
			St.jumpbutton = true;
			Host.Run (0.2f);
			rose[i] = Player.transform.position.y;
		}
		// Each pair is compared after rounding to one decimal place.
		Assert.Equal (walked[0], walked[1], 1);
		Assert.Equal (walked[0], walked[2], 1);
		Assert.Equal (rose[0], rose[1], 1);
		Assert.Equal (rose[0], rose[2], 1);
		Assert.Equal (followed[0], followed[1], 1);
		Assert.Equal (followed[0], followed[2], 1);
	}

	[Fact]
	public void S3_jump_from_the_button_and_the_rises ()
	{
		Stage ("1");
		Probe probe = Add<Probe> (Find ("St"));
		// Five frames of the pressed button lift the player above y 1 and play the jump sound; two
		// seconds after release it is back at 0.
		Host.Press (Find ("jump_button"), true);
		Host.Frames (5);
		Assert.True (Player.transform.position.y > 1);
		Assert.Contains ("player_jumpBgm1", probe.got);
		Host.Press (Find ("jump_button"), false);
		Host.Run (2);
		Assert.Equal (0, Player.transform.position.y);
		// JumpBoxKan with 10 gives a rise of 0.2 in one frame. With sora_jump set, enemi_jump
		// gives 0.24.
		Player.SendMessage ("JumpBoxKan", 10f);
		Host.Frame ();
		Assert.Equal (0.2f, Player.transform.position.y, 3);
		Host.Run (2);
		St.sora_jump = true;
		Player.SendMessage ("enemi_jump");
		Host.Frame ();
		Assert.Equal (0.24f, Player.transform.position.y, 3);
	}

	[Fact]
	public void S4_push_from_the_side_and_from_below ()
	{
		// The box is tagged push and given a collider and rigidbody in extra, so it exists when
		// the stage starts.
		Stage ("1", () => { GameObject b = Obj ("box"); b.tag = "push"; Add<BoxCollider> (b); Add<Rigidbody> (b); });
		Rigidbody box = Get<Rigidbody> ("box");
		Control.width_force = 100;
		Control.jump_force = 1;
		Free ();
		Host.touches.Add (right);
		Host.Frames (12);
		CharacterController cc = Player.GetComponent<CharacterController> ();
		// The Sides flag marks the hit as a side hit. The first hit only sets the push animation;
		// the second gives the box an x velocity of 2 with width_force 100.
		cc.collisionFlags = CollisionFlags.Sides;
		Host.ControllerHit (Player, Find ("box"));
		Assert.Equal (0, box.velocity.x);
		Assert.True (Get<Animator> ("animator").GetBool ("push"));
		Host.ControllerHit (Player, Find ("box"));
		Assert.Equal (2f, box.velocity.x, 3);
		Host.touches.Clear ();
		Host.Press (Find ("jump_button"), true);
		Host.Frames (2);
		// A hit marked Above while the player is rising sends the box upward.
		cc.collisionFlags = CollisionFlags.Above;
		Host.ControllerHit (Player, Find ("box"));
		Assert.True (box.velocity.y > 0);
	}

	[Fact]
	public void S5_catch_spins_release_throws_and_the_zone_takes_hits ()
	{
		Stage ("1", () => {
			GameObject rock = Obj ("rock"); rock.tag = "rigidbody"; Add<BoxCollider> (rock); Add<Rigidbody> (rock);
			GameObject body = Obj ("snail"); Add<BoxCollider> (body); Obj ("shell", body).tag = "Enemy"; Add<BoxCollider> (Find ("shell"));
		});
		GameObject rock = Find ("rock");
		// A rock entering the catch zone is parented to it. The shell's entry parents the shell's
		// parent, the snail, and turns the snail's collider off.
		Host.Enter (Control.catchzone, rock);
		Assert.Same (Control.catchzone.transform, rock.transform.parent);
		Host.Enter (Control.catchzone, Find ("shell"));
		Assert.Same (Control.catchzone.transform, Find ("snail").transform.parent);
		Assert.False (Find ("snail").collider.enabled);
		Player.SendMessage ("Catch");
		Assert.True (Get<Animator> ("animator").GetBool ("cach"));
		// After Catch the player turns to 180 degrees within 9 frames and back to 0 after 10 more.
		Host.Frames (9);
		Assert.Equal (180, Player.transform.eulerAngles.y, 2);
		Host.Frames (10);
		Assert.Equal (0, Player.transform.eulerAngles.y, 2);
		// Puts the rock in a caught state by hand so Release can be checked for restoring the
		// rigidbody tag, turning off the trigger and unparenting the rock. Within 0.06 s the rock
		// is thrown forward and up.
		rock.tag = "catch";
		rock.collider.isTrigger = true;
		Control.release_force = 100;
		Player.SendMessage ("Release", rock);
		Assert.Equal ("rigidbody", rock.tag);
		Assert.False (rock.collider.isTrigger);
		Assert.Null (rock.transform.parent);
		Host.Run (0.06f);
		Assert.True (rock.rigidbody.velocity.x > 0 && rock.rigidbody.velocity.y > 0);
		Assert.False (Get<Animator> ("animator").GetBool ("cach"));
	}

	[Fact]
	public void S6_two_hits_blink_and_protect_the_third_ends_the_game ()
	{
		Stage ("1", () => { Add<BoxCollider> (Obj ("ibara")); Add<ibara> (Find ("ibara")); });
		// A new texture lets the test later check by reference that death applies this exact
		// texture.
		Control.dead_Texture = new Texture ();
		Free ();
		// First hit: blinking starts, the renderer is hidden, protection turns on and the thorn
		// collider is off. Protection ends by 1.6 s, and the collider returns 0.5 s later.
		Host.Enter (Find ("ibara"), Player);
		Host.Frame ();
		Assert.True (Get<tenmetu> ("render").enabled);
		Assert.False (Get<Renderer> ("render").enabled);
		Assert.True (St.muteki_boo);
		Assert.False (Find ("ibara").collider.enabled);
		Host.Run (1.6f);
		Assert.False (St.muteki_boo);
		Assert.False (Get<tenmetu> ("render").enabled);
		Assert.True (Get<Renderer> ("render").enabled);
		Host.Run (0.5f);
		Assert.True (Find ("ibara").collider.enabled);
		// The second hit leaves control on. After the third, dead_hit_coli is off by 0.6 s, and by
		// 1.0 s control and the controller are off and the game-over state is shown.
		Player.SendMessage ("damage");
		Host.Run (2);
		Assert.True (Control.enabled);
		Player.SendMessage ("damage");
		Host.Run (0.6f);
		Assert.False (Find ("dead_hit_coli").activeInHierarchy);
		Host.Run (0.4f);
		Assert.False (Control.enabled);
		Assert.False (Player.GetComponent<CharacterController> ().enabled);
		Assert.Same (Control.dead_Texture, Get<Renderer> ("render").material.mainTexture);
		Assert.True (Get<Animator> ("animator").GetBool ("dead"));
		Assert.True (Find ("gameover").activeInHierarchy);
		Assert.True (St.gameovera);
	}

	[Fact]
	public void S6_boss_snail_knocks_back ()
	{
		Stage ("1");
		Free ();
		// The knockback carries the player past x -0.9 within half a second.
		Player.SendMessage ("BossSnailHit");
		Host.Run (0.5f);
		Assert.True (X < -0.9f);
	}

	[Fact]
	public void S7_camera_follows_x_and_y_past_its_band ()
	{
		Play ("follow", () => {
			SmoothFollow2D follow = Add<SmoothFollow2D> (Obj ("camera"));
			follow.transform.position = new Vector3 (0, 0, -10);
			follow.target = Obj ("target").transform;
		});
		Transform target = Find ("target").transform;
		Transform camera = Find ("camera").transform;
		// A target 1 above the camera is within its band, so y stays 0 while x catches up to 3. At
		// y 5 the camera follows to within 0.2.
		target.position = new Vector3 (3, 1, 0);
		Host.Run (2);
		Assert.Equal (3, camera.position.x, 1);
		Assert.Equal (0, camera.position.y);
		target.position = new Vector3 (3, 5, 0);
		Host.Run (2);
		Assert.InRange (camera.position.y, 4.8f, 5.2f);
	}

	[Fact]
	public void S7_camera_turn_pans_to_the_goal_holds_the_player_and_returns ()
	{
		Stage ("1", () => {
			CameraMoveTurn turn = Add<CameraMoveTurn> (Obj ("turn"));
			turn.Kamera = Find ("Main Camera");
			turn.SmoothFollow2D = Find ("Main Camera").GetComponent<SmoothFollow2D> ();
			turn.GoalObj = Obj ("goal");
			turn.GoalObj.transform.position = new Vector3 (10, 0, -10);
			turn.CameraMoveTurnReturn = Obj ("q");
			Add<q> (turn.CameraMoveTurnReturn);
			turn.speed = 0.5f;
			turn.TurnInterval = 1;
		});
		Free ();
		Transform camera = Find ("Main Camera").transform;
		// Half a second after anStart the camera is past x 8.4 toward the goal at x 10, and the
		// player does not move with a touch held. "end" is logged between 1.5 s and 2.0 s, the
		// camera is back near 0, and the player moves again.
		Find ("turn").SendMessage ("anStart");
		Host.Run (0.2f);
		Host.touches.Add (right);
		Host.Run (0.3f);
		Assert.Equal (0, X);
		Assert.Contains ("re", Host.log);
		Assert.True (camera.position.x > 8.4f);
		Host.Run (1);
		Assert.DoesNotContain ("end", Host.log);
		Host.Run (0.5f);
		Assert.Contains ("end", Host.log);
		Assert.InRange (camera.position.x, 0, 1);
		Host.Run (0.5f);
		Assert.True (X > 0);
	}

	[Fact]
	public void S12_tutorial_once_by_hint_and_closed_by_the_button ()
	{
		Host.language = SystemLanguage.Japanese;
		// Puts the five panels under Tuto with the whole tree off, adds hint object "3" with a
		// collider, and points the close button at the flag object.
		Action tutorial = () => {
			GameObject flag = Obj ("TutoFlag");
			TutorialFlag t = Scenes.Fill (Add<TutorialFlag> (flag), flag);
			foreach (GameObject o in new[] { t.Tuto1, t.Tuto2, t.Tuto3, t.Tuto4, t.Tuto5 }) o.transform.parent = t.Tuto.transform;
			t.Tuto.SetActiveRecursively (false);
			GameObject hint = Obj ("3", flag);
			Add<BoxCollider> (hint);
			Add<TutorialFlag2> (hint);
			Add<TutoButton> (Obj ("TutoButton")).TutoFlag = flag;
		};
		Stage ("2", tutorial);
		Assert.Equal ("tutorial_ja", Get<UISprite> ("WhiteBoard").spriteName);
		// At 3.6 s the first panel shows with Japanese labels, and a held touch does not move the
		// player until the button closes the tutorial.
		Host.Run (3.6f);
		Assert.True (Find ("Tuto1").activeInHierarchy);
		Assert.Equal ("長押し", Get<UILabel> ("LeftLabel").text);
		Assert.Equal ("ダッシュ", Get<UILabel> ("RightLabel").text);
		Host.touches.Add (right);
		Host.Run (0.5f);
		Assert.Equal (0, X);
		Host.Click (Find ("TutoButton"));
		Host.Run (0.5f);
		Assert.False (Find ("Tuto").activeInHierarchy);
		Assert.True (X > 0);
		// Entering the hint swaps the shown panel to Tuto3, changes the right label and turns the
		// hint's collider off.
		Host.Enter (Find ("3"), Player);
		Host.Run (0.2f);
		Assert.True (Find ("Tuto3").activeInHierarchy);
		Assert.False (Find ("Tuto1").activeInHierarchy);
		Assert.Equal ("おす", Get<UILabel> ("RightLabel").text);
		Assert.False (Find ("3").collider.enabled);

		// On a second load the tutorial stays closed and the hint stays off, so that state
		// survives reloading.
		Stage ("2", tutorial);
		Host.Run (4);
		Assert.False (Find ("Tuto").activeInHierarchy);
		Assert.False (Find ("3").collider.enabled);
	}

	[Fact]
	public void S14_pause_resume_menu_retry_next ()
	{
		Stage ("3");
		AdMobManager.instance.show ();
		// Pausing shows the pause panel, hides the ad and sets timeScale to 0; resuming reverses
		// this, and an application pause also stops time.
		Host.Click (Find ("pause"));
		Assert.True (Find ("poause_now").activeInHierarchy);
		Assert.False (AdMobManager.instance.shown);
		Assert.Equal (0, Time.timeScale);
		Host.Click (Find ("reopen"));
		Assert.False (Find ("poause_now").activeInHierarchy);
		Assert.Equal (1, Time.timeScale);
		Find ("St").SendMessage ("OnApplicationPause", true);
		Assert.Equal (0, Time.timeScale);
		Host.Click (Find ("pause_menu"));
		// Five frames are given for each level load to finish.
		Host.Frames (5);
		Assert.Equal ("menu", Application.loadedLevelName);

		Stage ("3");
		// After a game over, retry reloads "3" and clears gameovera. gamecomp is turned on by hand
		// so the next-stage button can be clicked, and it loads "4".
		St.Stobj.SendMessage ("gameover_on2");
		Host.Click (Find ("repeat_button"));
		Host.Frames (5);
		Assert.Equal ("3", Application.loadedLevelName);
		Assert.False (St.gameovera);
		Find ("gamecomp").SetActiveRecursively (true);
		Host.Click (Find ("nextstage_button"));
		Host.Frames (5);
		Assert.Equal ("4", Application.loadedLevelName);
	}
}
