/*
 * Builds small stage scenes by hand and checks how the stage pieces react to visibility messages,
 * collisions with given contact normals, trigger entries, resets and elapsed time. Stage runs Play
 * with Scenes.Stage plus a per-test builder, then one more frame before the test goes on. Piece
 * gives each object a collider, renderer, rigidbody, animation and audio source, and Blocks builds
 * a shared set of blocks, a holder, an enemy, a view and a time_slip button. Probes added to
 * objects collect what they receive in got, which tests compare in order.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Blocks, visibility, time slip and the stage pieces, placed in the stage scene.
public class PiecesTests : GameTest
{
	static void Stage (Action extra)
	{
		// The builder runs after Scenes.Stage inside Play's setup, so its pieces exist before the
		// extra frame that follows.
		Play ("1", () => { Scenes.Stage (); extra (); });
		Host.Frame ();
	}

	/// <summary>
	/// Tag defaults to Untagged; parent puts a piece under another object, as Blocks does with
	/// push_block under holder.
	/// </summary>
	static GameObject Piece (string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = Obj (name, parent);
		go.tag = tag;
		Add<BoxCollider> (go);
		Add<Renderer> (go);
		Add<Rigidbody> (go);
		Add<Animation> (go);
		Add<AudioSource> (go);
		return go;
	}

	/// <summary>
	/// All the blocks share the one icon prefab as catch_icon. The positions set here are the reset
	/// targets later tests check: block at x 2, the raft's zeroPosi at x 5, the holder at x 7, and
	/// exp_block left at the origin.
	/// </summary>
	static void Blocks ()
	{
		GameObject icon = Prefab ("icon");
		GameObject block = Piece ("block", "rigidbody");
		block.transform.position = new Vector3 (2, 1, 0);
		rigidbody r = Add<rigidbody> (block);
		r.EnemyHit = true;
		r.catch_icon = icon;
		rigidbody_ikada raft = Add<rigidbody_ikada> (Piece ("raft_block", "rigidbody"));
		raft.catch_icon = icon;
		raft.zeroPosi = Obj ("zeroPosi");
		raft.zeroPosi.transform.position = new Vector3 (5, 0, 0);
		rigid_exp exp = Add<rigid_exp> (Piece ("exp_block", "rigidbody"));
		exp.catch_icon = icon;
		// Made through Host.Prefab, so the effect it spawns is later found by the name exp(Clone).
		exp.exp_eff = Host.Prefab (() => Piece ("exp"));
		Add<rigid_exp_eff> (exp.exp_eff);
		GameObject holder = Obj ("holder");
		// Both links are needed: push_block is the holder's child and its rigid_zero, and the
		// holder's visible points back at it, so visible_on on the holder brings the push block
		// in.
		holder.tag = "rigid_zero";
		holder.transform.position = new Vector3 (7, 0, 0);
		Add<BoxCollider> (holder);
		push p = Add<push> (Piece ("push_block", "push", holder));
		p.EnemyHit = true;
		p.rigid_zero = holder;
		Add<rigid_zero> (holder).visible = p.gameObject;
		Add<Probe> (Piece ("enemy", "Enemy"));
		Add<stage_collider> (Piece ("view"));
		Scenes.Button<time_slip> ("time_slip", null);
	}

	static Probe Enemy { get { return Get<Probe> ("enemy"); } }

	[Fact]
	public void S8_blocks_wait_hidden_show_the_grab_icon_crush_reset_and_explode ()
	{
		Stage (Blocks);
		GameObject block = Find ("block");
		// Blocks start hidden and kinematic until visible_on reaches them.
		Assert.False (block.renderer.enabled);
		Assert.True (block.rigidbody.isKinematic);
		GameObject icon = block.GetComponent<rigidbody> ().catch_icon;
		// No block has been made visible yet, so after 1.6 s none of the three shows its grab
		// icon.
		Host.Run (1.6f);
		Assert.False (icon.activeInHierarchy || Get<rigidbody_ikada> ("raft_block").catch_icon.activeInHierarchy || Get<rigid_exp> ("exp_block").catch_icon.activeInHierarchy);
		block.SendMessage ("visible_on");
		Assert.True (block.renderer.enabled && !block.rigidbody.isKinematic);
		// After visible_on the icon stays off through 1.4 s and is on by 1.6 s, 0.5 to 0.7 above
		// the block.
		Host.Run (1.4f);
		Assert.False (icon.activeInHierarchy);
		Host.Run (0.2f);
		Assert.True (icon.activeInHierarchy);
		Assert.InRange (icon.transform.position.y - block.transform.position.y, 0.5f, 0.7f);
		// The holder has to be visible here so push_block is active before it collides with the
		// enemy below.
		Find ("holder").SendMessage ("visible_on");

		// The Probe goes on the St object only now, so it records only what the collisions below
		// send.
		Probe st = Add<Probe> (Find ("St"));
		// The contact normal decides each outcome: on the enemy (0.3, 0.39) does nothing while (0,
		// 0.4) kills; on the view y 2.9 does nothing while y -3 sends the one RigidFall_BGM1 block
		// entry.
		Host.Collide (block, Find ("enemy"), new Vector3 (0.3f, 0.39f, 0));
		Host.Collide (block, Find ("view"), new Vector3 (0, 2.9f, 0));
		Assert.Empty (Enemy.got);
		Assert.Empty (st.got);
		Host.Collide (block, Find ("view"), new Vector3 (0, -3, 0));
		Assert.Equal (new[] { "RigidFall_BGM1 block" }, st.got);
		Host.Collide (block, Find ("enemy"), new Vector3 (0, 0.4f, 0));
		// The push block kills with a sideways normal of -0.5, making two enemy_dead entries in
		// all.
		Host.Collide (Find ("push_block"), Find ("enemy"), new Vector3 (-0.5f, 0, 0));
		Assert.Equal (new[] { "enemy_dead", "enemy_dead" }, Enemy.got);

		// zero_posi returns a block to its built position, whatever it was moved to.
		block.transform.position = new Vector3 (9, 9, 0);
		block.SendMessage ("zero_posi");
		Assert.Equal (2, block.transform.position.x);
		Find ("raft_block").SendMessage ("zero_posi");
		Assert.Equal (5, Find ("raft_block").transform.position.x);

		GameObject exp = Find ("exp_block");
		// As with the block, normal y 1.9 leaves exp_block alone, while y -2 starts rigid_exp and
		// retags it push.
		Host.Collide (exp, block, new Vector3 (0, 1.9f, 0));
		Assert.False (exp.animation.isPlaying);
		Host.Collide (exp, block, new Vector3 (0, -2, 0));
		Assert.Equal ("rigid_exp", exp.animation.playing);
		Assert.Equal ("push", exp.tag);
		exp.SendMessage ("animation_exit");
		Assert.False (exp.renderer.enabled);
		// The spawned effect entering the enemy adds a third entry.
		Host.Enter (Find ("exp(Clone)"), Find ("enemy"));
		Assert.Equal (3, Enemy.got.Count);
	}

	[Fact]
	public void S8_push_and_rigid_zero_hold_and_reset_what_they_carry ()
	{
		Stage (Blocks);
		GameObject holder = Find ("holder"), pushed = Find ("push_block");
		// push_block stays inactive until its holder gets visible_on.
		Assert.False (pushed.activeInHierarchy);
		holder.SendMessage ("visible_on");
		Assert.True (pushed.activeInHierarchy);
		pushed.transform.position = new Vector3 (4, 0, 0);
		// visible_off drags the holder to the push block's x of 4 and deactivates the push block;
		// zero_posi on the holder puts it back at the holder's built x of 7.
		pushed.SendMessage ("visible_off");
		Assert.False (pushed.activeInHierarchy);
		Assert.Equal (4, holder.transform.position.x);
		holder.SendMessage ("zero_posi");
		Assert.Equal (7, pushed.transform.position.x);
	}

	[Fact]
	public void S9_S10_view_shows_and_hides_by_tag_and_time_slip_resets ()
	{
		Stage (Blocks);
		GameObject view = Find ("view"), block = Find ("block"), exp = Find ("exp_block");
		Host.Enter (view, block);
		Assert.True (block.renderer.enabled);
		Host.Exit (view, block);
		Assert.False (block.renderer.enabled);
		// A damage tag stops the view from showing the block.
		block.tag = "damage";
		Host.Enter (view, block);
		Assert.False (block.renderer.enabled);
		block.tag = "rigidbody";
		Host.Enter (view, block);
		Host.Enter (view, exp);
		Host.Enter (view, Find ("holder"));
		Host.Collide (exp, block, new Vector3 (0, 3, 0));
		// Every piece is moved to (9, 9) so the time_slip click has to restore the built x values
		// 2, 0 and 7 and the rigidbody tag on exp_block.
		block.transform.position = exp.transform.position = Find ("push_block").transform.position = new Vector3 (9, 9, 0);
		Host.Click (Find ("time_slip"));
		Assert.Equal (2, block.transform.position.x);
		Assert.Equal (0, exp.transform.position.x);
		Assert.Equal ("rigidbody", exp.tag);
		Assert.Equal (7, Find ("push_block").transform.position.x);
	}

	[Fact]
	public void S11_pepper_goes_to_the_player_or_a_block ()
	{
		Stage (() => {
			foreach (string n in new[] { "pepper1", "pepper2", "pepper3" }) Add<vegetable_pepper> (Piece (n));
			Piece ("rock", "rigidbody");
			Piece ("enemy", "Enemy");
		});
		Probe probe = Add<Probe> (Find ("St"));
		// Only the player and the rigidbody-tagged rock take a pepper: two pepper_get entries are
		// expected, pepper1 is gone after a frame and pepper3, touched by the enemy, stays.
		Host.Enter (Find ("pepper1"), Player);
		Host.Enter (Find ("pepper2"), Find ("rock"));
		Host.Enter (Find ("pepper3"), Find ("enemy"));
		Host.Frame ();
		Assert.Equal (new[] { "pepper_get pepper1", "pepper_get pepper2" }, probe.got);
		Assert.Null (Find ("pepper1"));
		Assert.NotNull (Find ("pepper3"));
	}

	[Fact]
	public void S11_raft_carries_the_player_to_its_goal ()
	{
		Stage (() => {
			ikada raft = Add<ikada> (Piece ("raft"));
			raft.M_skin = 0.05f;
			raft.UpDown = 0;
			raft.pingGoal = Obj ("pingGoal");
			// The goal sits 3 units along x, which the final position checks use.
			raft.pingGoal.transform.position = new Vector3 (3, 0, 0);
			raft.particle = Add<ParticleSystem> (Obj ("splash"));
			Piece ("attack_coli");
		});
		// At 100 frames a second the raft keeps the pace it has at 50.
		Host.frameTime = 0.01f;
		Transform raft = Find ("raft").transform;
		// The raft waits at x 0 until attack_coli enters it, which also turns on the splash
		// emission.
		Host.Run (0.5f);
		Assert.Equal (0, raft.position.x);
		Host.Enter (Find ("raft"), Find ("attack_coli"));
		Assert.True (Get<ParticleSystem> ("splash").enableEmission);
		Host.Run (0.6f);
		// Assert.Equal with precision 1 rounds both sides to one decimal, so any x from 1.55 to
		// 1.65 passes; after 2.4 s more the raft must sit exactly at 3, with the player within 0.2
		// of it.
		Assert.Equal (1.64f, raft.position.x, 1);
		Host.Run (2.4f);
		Assert.Equal (3, raft.position.x);
		Assert.InRange (Player.transform.position.x, 2.8f, 3.2f);
	}

	[Fact]
	public void S11_chains_drop_the_logs_and_come_back ()
	{
		Stage (() => {
			GameObject ball = Piece ("ball");
			tekkyuuC c = Add<tekkyuuC> (ball);
			c.ani = ball.animation;
			c.kusariPa = Prefab ("chainfall");
			c.kusariPosi = ball;
			foreach (string n in new[] { "chain1", "chain2" }) {
				kusari k = Add<kusari> (Piece (n, "Untagged", ball));
				k.ik = Obj (n + "_ik", k.gameObject);
				k.kusari_p = k.gameObject;
				k.kusari_particle = Prefab ("spark");
			}
			c.maruta1 = Find ("chain1");
			c.maruta2 = Find ("chain2");
			Add<tekkyuu> (Obj ("iron")).render = Obj ("iron_render", Find ("iron"));
			Piece ("saw", "damage");
		});
		// Cutting one chain turns off its ik child and collider but spawns no chainfall; only the
		// second cut spawns it and starts the ball's animation.
		Host.Enter (Find ("chain1"), Find ("saw"));
		Assert.False (Find ("chain1_ik").activeInHierarchy);
		Assert.False (Find ("chain1").collider.enabled);
		Assert.Null (Find ("chainfall(Clone)"));
		Host.Enter (Find ("chain2"), Find ("saw"));
		Assert.NotNull (Find ("chainfall(Clone)"));
		Assert.True (Find ("ball").animation.isPlaying);
		// 4.1 s later both chains are back, ik child and collider alike.
		Host.Run (4.1f);
		Assert.True (Find ("chain1_ik").activeInHierarchy && Find ("chain2").collider.enabled);
		// delet hides iron_render; turn brings it back within 2.1 s.
		Find ("iron").SendMessage ("delet");
		Assert.False (Find ("iron_render").activeInHierarchy);
		Find ("iron").SendMessage ("turn");
		Host.Run (2.1f);
		Assert.True (Find ("iron_render").activeInHierarchy);
	}

	[Fact]
	public void S11_pot_wood_monster_snail_special_and_stage3_3_react_once ()
	{
		Stage (() => {
			Add<uekibachi> (Piece ("pot")).obj = Obj ("flower");
			Add<wood_break> (Piece ("wood"));
			Add<monster_trigger> (Piece ("mt")).obj = Obj ("monster");
			Add<snail_collider> (Piece ("snail_c"));
			Add<snail_delet_collider> (Piece ("snail_d"));
			special4 sp = Add<special4> (Piece ("sp4"));
			sp.enemy1 = Obj ("e1", null, false);
			sp.enemy2 = Obj ("e2", null, false);
			Add<stage3_3> (Piece ("s33"));
			Piece ("saw", "damage");
			Piece ("stone", "rigidbody");
			Piece ("log", "rigidbody");
			Piece ("crate", "push");
			Piece ("golem", "enemy_muteki");
			Piece ("attack_coli");
		});
		// With nothing hitting the pot the flower stays off through 2.1 s.
		Host.Run (2.1f);
		Assert.False (Find ("flower").activeInHierarchy);
		// A rigidbody-tagged stone at normal y 1 starts the pot animation and turns off its
		// collider; 1.1 s later the flower is on and the stone is gone.
		Host.Collide (Find ("pot"), Find ("stone"), new Vector3 (0, 1, 0));
		Assert.True (Find ("pot").animation.isPlaying && !Find ("pot").collider.enabled);
		Host.Run (1.1f);
		Assert.True (Find ("flower").activeInHierarchy);
		Assert.Null (Find ("stone"));
		Host.Enter (Find ("wood"), Find ("saw"));
		Assert.Equal ("wood_break", Find ("wood").animation.playing);
		Assert.False (Find ("wood").collider.enabled);
		// An enemy_muteki entry hides the monster and the trigger's collider, and zero_posi
		// restores both.
		Host.Enter (Find ("mt"), Find ("golem"));
		Assert.False (Find ("monster").activeInHierarchy || Find ("mt").collider.enabled);
		Find ("mt").SendMessage ("zero_posi");
		Assert.True (Find ("monster").activeInHierarchy && Find ("mt").collider.enabled);
		// snail_d meets a push-tagged crate and a rigidbody-tagged log; after the next frame only
		// the log is gone.
		Host.Enter (Find ("snail_d"), Find ("crate"));
		Host.Enter (Find ("snail_d"), Find ("log"));
		Host.Enter (Find ("sp4"), Player);
		Assert.True (Find ("e1").activeInHierarchy && Find ("e2").activeInHierarchy);
		Host.Enter (Find ("s33"), Find ("saw"));
		Assert.True (Find ("s33").animation.isPlaying && !Find ("s33").collider.enabled);
		Host.Frame ();
		Assert.NotNull (Find ("crate"));
		Assert.Null (Find ("log"));
		// attack_coli entering snail_c must push the player left past x -0.9 within 0.5 s.
		Host.Enter (Find ("snail_c"), Find ("attack_coli"));
		Host.Run (0.5f);
		Assert.True (Player.transform.position.x < -0.9f);
	}

	[Fact]
	public void S11_triggers_pass_hits_on_and_spent_particles_go ()
	{
		Stage (() => {
			Add<Probe> (Obj ("receiver"));
			Add<Player_OnTrigger> (Piece ("p_trigger")).sendOBJ = Find ("receiver");
			Add<Stage_OnTrigger> (Piece ("s_trigger")).sendOBJ = Find ("receiver");
			Add<SyurikenStop> (Obj ("shuriken")).shuriken = Add<ParticleSystem> (Find ("shuriken"));
			Piece ("rock", "rigidbody");
		});
		// Player_OnTrigger forwards only the player and Stage_OnTrigger only the rock, so the two
		// wrong pairings leave receiver empty and the right ones add two entries.
		Host.Enter (Find ("p_trigger"), Find ("rock"));
		Host.Enter (Find ("s_trigger"), Player);
		Assert.Empty (Get<Probe> ("receiver").got);
		Host.Enter (Find ("p_trigger"), Player);
		Host.Enter (Find ("s_trigger"), Find ("rock"));
		Assert.Equal (2, Get<Probe> ("receiver").got.Count);
		Host.Frame ();
		Assert.NotNull (Find ("shuriken"));
		// The shuriken object survives while its particles play and is gone one frame after they
		// stop.
		Get<ParticleSystem> ("shuriken").Stop ();
		Host.Frame ();
		Assert.Null (Find ("shuriken"));
	}

	[Fact]
	public void S11_movers_spinners_fades_and_looks ()
	{
		// Kept so Assert.Same can prove MaterialSet put this very texture on material1.
		Texture moss = new Texture ();
		Stage (() => {
			Add<waterScroll> (Obj ("water"));
			Add<kirikae> (Obj ("kirikae"));
			wave_position wave = Add<wave_position> (Obj ("wave"));
			wave.y = 1;
			LoopRotation_inver spin = Add<LoopRotation_inver> (Piece ("spin"));
			spin.z = 10;
			spin.speed = 2;
			Add<BackGroundAnime> (Piece ("sky"));
			MaterialSet set = Add<MaterialSet> (Obj ("materials"));
			set.material1 = new Material ();
			set.texture1_1 = moss;
			UISprite fade = Add<UISprite> (Obj ("fade"));
			Add<field_fadeout> (fade.gameObject);
			Add<Hp_sample> (Obj ("hp"));
			Add<AudioLoop> (Piece ("loop"));
		});
		Assert.Same (moss, Get<MaterialSet> ("materials").material1.mainTexture);
		Assert.Equal (0.15f, Get<Animation> ("sky")["ColorGradation"].speed);
		Assert.Contains ("100%", Host.log);
		Assert.True (Get<AudioSource> ("loop").isPlaying);
		// Disabling AudioLoop stops its source at once, without waiting for a frame.
		Get<AudioLoop> ("loop").enabled = false;
		Assert.False (Get<AudioSource> ("loop").isPlaying);
		// With the camera at x 5, ten frames bring water to the camera's x and move kirikae
		// exactly one unit, checked to three decimals.
		Find ("Main Camera").transform.position = new Vector3 (5, 0, -10);
		float kx = Find ("kirikae").transform.position.x;
		Host.Frames (10);
		Assert.Equal (Find ("Main Camera").transform.position.x, Find ("water").transform.position.x);
		Assert.Equal (kx + 1, Find ("kirikae").transform.position.x, 3);
		Assert.Equal (1, Get<UISprite> ("fade").fillAmount);
		Assert.NotEqual (0, Find ("wave").transform.position.y);
		// With z 10 and speed 2 the spinner reads z 0 with its collider on after seven more
		// frames; after 2 s the collider is off, and one frame later z is 20 to two decimals.
		Host.Frames (7);
		Assert.Equal (0, Find ("spin").transform.eulerAngles.z);
		Assert.True (Find ("spin").collider.enabled);
		Host.Run (2);
		Assert.False (Find ("spin").collider.enabled);
		Host.Frame ();
		Assert.Equal (20, Find ("spin").transform.eulerAngles.z, 2);
		// The fade object switches itself off within another 1.5 s.
		Host.Run (1.5f);
		Assert.False (Find ("fade").activeInHierarchy);
	}
}
