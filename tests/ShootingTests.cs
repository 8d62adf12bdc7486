/*
 * Builds the shooting stage through reflection and checks the spawner, enemy strength and bounces,
 * bullets, pickups, the ship's deaths and the results screen. Shoot plays scene 40 with a setup
 * that fills numbered fields on St, status_ngui_manager, TimeManager, player and BulletSelect by
 * name, so every name must match a public field exactly or GetField returns null and SetValue
 * throws. Prefabs come from Host.Prefab, so their instances carry a (Clone) suffix that Spawned,
 * Clear and the assertions rely on. Tests set PlayerPrefs before Shoot and sometimes between
 * spawns, then read static fields of St.
 */
using System;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

// The shooting stage: spawner, enemies, the ship and its results.
public class ShootingTests : GameTest
{
	/// <summary>
	/// The optional script Type lets the same helper make walls, targets, the ship with its
	/// Rigidbody and scripted bullets or enemies.
	/// </summary>
	static GameObject Thing (string name, string tag, Type script = null)
	{
		GameObject go = Obj (name);
		go.tag = tag;
		Add<BoxCollider> (go);
		if (script != null) go.AddComponent (script);
		return go;
	}

	static GameObject PrefabOf (string name, string tag, Type script = null) { return Host.Prefab (() => Thing (name, tag, script)); }

	static void Shoot ()
	{
		// Set only when absent, so a test's own LevelUp0 survives; F3 expects 3 to give Bullet3
		// and 30 to give Bullet27.
		if (!PlayerPrefs.HasKey ("LevelUp0")) PlayerPrefs.SetInt ("LevelUp0", 1);
		Play ("40", () => {
			GameObject stobj = Obj ("St");
			St st = Add<St> (stobj);
			string[] drops = { "Coin1", "Coin2", "Coin3", "Coin4", "Item1", "Item2", "Item3" };
			// Fills CoinObj1 to CoinObj7 in drop order; Drop(i) later instantiates St.CoinObj[i],
			// and F3 treats 0 and 3 as coins and 4 to 6 as items.
			for (int i = 0; i < 7; i++) typeof(St).GetField ("CoinObj" + (i + 1)).SetValue (st, PrefabOf (drops[i], "Coin"));
			status_ngui_manager status = Add<status_ngui_manager> (stobj);
			GameObject ui = Obj ("UI Root");
			// These panels start inactive under UI Root so tests can watch them turn on.
			foreach (string n in new[] { "gamecomp", "menu_button", "sns_button", "BigWarningObj", "FlashAlpha" })
				typeof(status_ngui_manager).GetField (n).SetValue (status, Obj (n, ui, false));
			status.TimeManagerObj = Obj ("TimeManager");
			TimeManager tm = Add<TimeManager> (status.TimeManagerObj);
			// Thirty normal and thirty big prefabs, E1 to E30 and BigE1 to BigE30, all tagged
			// Enemy, which is how the spawner tests tell them apart by name.
			for (int i = 1; i <= 30; i++) {
				typeof(TimeManager).GetField ("EnemyObj" + i).SetValue (tm, PrefabOf ("E" + i, "Enemy"));
				typeof(TimeManager).GetField ("BigEnemyObj" + i).SetValue (tm, PrefabOf ("BigE" + i, "Enemy"));
			}
			// Spawn points sit at x 1 to 5, all at y 5, so the first spawn's y is 5 whichever
			// point is picked.
			for (int i = 1; i <= 5; i++) {
				GameObject posi = Obj ("posi" + i);
				posi.transform.position = new Vector3 (i, 5, 0);
				typeof(TimeManager).GetField ("EnemyPosi" + i).SetValue (tm, posi);
			}
			Scenes.Fill (status, ui);
			st.kamera = Obj ("Main Camera");
			GameObject ship = Thing ("Player", "Player", typeof(Rigidbody));
			st.player = ship;
			player p = Add<player> (ship);
			GameObject render = Obj ("ship_render", ship);
			Add<Renderer> (render);
			p.tenmetu = Add<tenmetu> (render);
			// Starts disabled; F3 expects the first hit on character 3 to enable it.
			p.tenmetu.enabled = false;
			foreach (string n in new[] { "SuperShot", "Magnet", "Protect", "AudioLoop" }) typeof(player).GetField (n).SetValue (p, Obj (n, null, false));
			BulletSelect select = Add<BulletSelect> (Obj ("BulletSelect"));
			select.player = ship;
			// All 27 bullet prefabs carry the Bullet1 script and the Shot tag; they differ only by
			// name.
			for (int i = 1; i <= 27; i++) typeof(BulletSelect).GetField ("BullEff" + i).SetValue (select, PrefabOf ("Bullet" + i, "Shot", typeof(Bullet1)));
			// Walls named for their side, an enemy_damage shot, a top collider and a plain enemy
			// serve as collision partners; none is a clone, so Spawned and Clear skip them.
			foreach (string n in new[] { "Right", "Left", "Top", "Under" }) Thing (n, "wall");
			Thing ("shot", "enemy_damage");
			Thing ("top", "TopCollider");
			Thing ("enemy", "Enemy");
		});
		Host.Frame ();
	}

	static GameObject[] Tagged (string tag) { return GameObject.FindGameObjectsWithTag (tag); }
	/// <summary>
	/// Names of live Enemy-tagged clones, without duplicates.
	/// </summary>
	static string[] Spawned () { return Tagged ("Enemy").Select (o => o.name).Where (n => n.EndsWith ("(Clone)")).Distinct ().ToArray (); }
	/// <summary>
	/// Destroy takes effect at the end of the frame, so a frame runs before the next query.
	/// </summary>
	static void Clear () { foreach (GameObject o in Tagged ("Enemy")) if (o.name.EndsWith ("(Clone)")) UnityEngine.Object.Destroy (o); Host.Frame (); }
	/// <summary>
	/// A frame runs after Instantiate so the new instance has started before the test inspects it.
	/// </summary>
	static GameObject Spawn (GameObject prefab) { GameObject go = (GameObject)UnityEngine.Object.Instantiate (prefab, Vector3.zero, Quaternion.identity); Host.Frame (); return go; }
	static GameObject Drop (int i) { return Spawn (St.CoinObj[i]); }

	[Fact]
	public void F1_spawner_ticks_big_ones_humidity_and_the_window_wraps ()
	{
		Shoot ();
		Player.SetActiveRecursively (false);
		// Nothing spawns in the first second; by 1.2 s exactly one of E1 to E3 has appeared at y
		// 5.
		Host.Run (1);
		Assert.Empty (Spawned ());
		Host.Run (0.2f);
		GameObject first = Tagged ("Enemy").Single (o => o.name.EndsWith ("(Clone)"));
		Assert.Contains (first.name, new[] { "E1(Clone)", "E2(Clone)", "E3(Clone)" });
		Assert.Equal (5, first.transform.position.y);
		// By about 17 s the warning is up with no big enemy yet, and one appears within 3 s more.
		Host.Run (16);
		Assert.True (Find ("BigWarningObj").activeInHierarchy);
		Assert.DoesNotContain (Spawned (), n => n.StartsWith ("Big"));
		Host.Run (3);
		Assert.Contains (Spawned (), n => n.StartsWith ("Big"));
		// St_SitudoInt reads 1 here and 2 ten seconds later, with St_SitudoNow at 10.
		Assert.Equal (1, St.St_SitudoInt);
		Host.Run (10);
		Assert.Equal (2, St.St_SitudoInt);
		Assert.Equal (10, St.St_SitudoNow);
		Assert.True (Find ("SitudoObj").activeInHierarchy);
		Clear ();
		Host.Run (5);
		// Assert.Subset checks that every name spawned is in the given set, so after the clear
		// only E2 to E4 may appear.
		Assert.Subset (new[] { "E2(Clone)", "E3(Clone)", "E4(Clone)" }.ToHashSet (), Spawned ().ToHashSet ());
		// Jumps ahead in 30 s steps, clearing after each, then lands at exactly 810.5 s.
		while (Time.time < 780) { Host.Run (30); Clear (); }
		Host.Run (810.5f - Time.time);
		Clear ();
		Host.Run (29);
		// In the next 29 s only E28 to E30 spawn among E-named clones; after a clear and 10 s more
		// the window has wrapped to E1 to E3 and St_SitudoInt reads 29.
		Assert.Subset (new[] { "E28(Clone)", "E29(Clone)", "E30(Clone)" }.ToHashSet (), Spawned ().Where (n => n.StartsWith ("E")).ToHashSet ());
		Host.Run (1);
		Clear ();
		Host.Run (10);
		Assert.Subset (new[] { "E1(Clone)", "E2(Clone)", "E3(Clone)" }.ToHashSet (), Spawned ().Where (n => n.StartsWith ("E")).ToHashSet ());
		Assert.Equal (29, St.St_SitudoInt);
		// With TimeManager inactive nothing spawns for 3 s; reactivated, exactly one enemy appears
		// within 1.1 s.
		Find ("TimeManager").SetActiveRecursively (false);
		Clear ();
		Host.Run (3);
		Assert.Empty (Spawned ());
		Find ("TimeManager").SetActiveRecursively (true);
		Host.Run (1.1f);
		Assert.Single (Spawned ());
	}

	[Fact]
	public void F2_enemy_strength_bounces_hits_and_drops ()
	{
		// Read by the stage, so these go in before Shoot; with St_SitudoInt 40 a normal enemy
		// starts with Hp 28.
		PlayerPrefs.SetFloat ("ability0", 5);
		PlayerPrefs.SetInt ("CharacterNo", 1);
		PlayerPrefs.SetInt ("LevelUp0", 3);
		Shoot ();
		Player.SetActiveRecursively (false);
		St.St_SitudoInt = 40;
		// Each call builds a new prefab whose instance is named after the argument plus (Clone).
		Func<string, GameObject> prefab = name => Host.Prefab (() => {
			GameObject e = Thing (name, "Enemy", typeof(enemy1));
			Add<Animation> (e);
			e.GetComponent<enemy1> ().enemy = Obj ("body", e);
			Add<Renderer> (e.GetComponent<enemy1> ().enemy);
			return e;
		});
		GameObject enemy = Spawn (prefab ("Enemy"));
		enemy1 e = enemy.GetComponent<enemy1> ();
		Assert.Equal (28, e.Hp, 3);
		float moveX = e.moveX;
		// The right wall flips moveX, makes roll positive and plays bound; the left wall makes
		// roll negative; the bottom wall flips moveY.
		Host.Enter (enemy, Find ("Right"));
		Assert.Equal (-moveX, e.moveX);
		Assert.True (e.roll > 0);
		Assert.Equal ("bound", enemy.animation.playing);
		Host.Enter (enemy, Find ("Left"));
		Assert.True (e.roll < 0);
		float moveY = e.moveY;
		Host.Enter (enemy, Find ("Under"));
		Assert.Equal (-moveY, e.moveY);
		// A shot takes 6, from 28 to 22, and hides the body for less than 0.1 s; SuperDamageKan
		// then takes 0.3 more.
		Host.Enter (enemy, Find ("shot"));
		Assert.Equal (22, e.Hp, 3);
		Assert.False (e.enemy.renderer.enabled);
		Host.Run (0.1f);
		Assert.True (e.enemy.renderer.enabled);
		enemy.SendMessage ("SuperDamageKan");
		Assert.Equal (21.7f, e.Hp, 3);
		// At 0.5 Hp one shot kills: after a frame the clone is gone, one coin has dropped and the
		// score label reads 5.
		e.Hp = 0.5f;
		Host.Enter (enemy, Find ("shot"));
		Host.Frame ();
		Assert.Null (Find ("Enemy(Clone)"));
		Assert.Single (Tagged ("Coin"));
		Assert.Equal ("5", Get<UILabel> ("ScoreUILAbel").text);

		// A big enemy starts at 400; killing it adds five coins, six in all, and 30 score, from 5
		// to 35.
		GameObject big = Spawn (prefab ("BigEnemy"));
		Assert.Equal (400, big.GetComponent<enemy1> ().Hp, 3);
		big.GetComponent<enemy1> ().Hp = 1;
		Host.Enter (big, Find ("shot"));
		Assert.Equal (6, Tagged ("Coin").Length);
		Assert.Equal (35, St.St_ScoreInt);

		// With CharacterNo changed to 0 the same shot leaves the new enemy at 23 rather than 22.
		PlayerPrefs.SetInt ("CharacterNo", 0);
		GameObject plain = Spawn (prefab ("Enemy"));
		Host.Enter (plain, Find ("shot"));
		Assert.Equal (23, plain.GetComponent<enemy1> ().Hp, 3);
	}

	[Fact]
	public void F2_big_enemy_takes_02_a_hit_and_turns_back_from_the_left_wall ()
	{
		Shoot ();
		St.St_SitudoInt = 3;
		GameObject blob = Spawn (Host.Prefab (() => {
			GameObject b = Thing ("Blob", "Enemy", typeof(BigEnemy1));
			Add<Animation> (b);
			b.GetComponent<BigEnemy1> ().enemy = b;
			Add<Renderer> (b);
			return b;
		}));
		BigEnemy1 big = blob.GetComponent<BigEnemy1> ();
		// At St_SitudoInt 3 this big enemy starts with Hp 3.
		Assert.Equal (3, big.Hp);
		// The walls set roll's sign: the left wall makes 2 into -2 and the right wall makes it 2
		// again.
		big.roll = 2;
		Host.Enter (blob, Find ("Left"));
		Assert.Equal (-2, big.roll);
		Host.Enter (blob, Find ("Right"));
		Assert.Equal (2, big.roll);
		// A shot takes 0.2, 3 to 2.8, and hides the renderer; at Hp 0 the next shot destroys it.
		Host.Enter (blob, Find ("shot"));
		Assert.Equal (2.8f, big.Hp, 3);
		Assert.False (blob.renderer.enabled);
		big.Hp = 0;
		Host.Enter (blob, Find ("shot"));
		Host.Frame ();
		Assert.Null (Find ("Blob(Clone)"));
	}

	[Fact]
	public void F3_bullet_by_level_every_008_climbs_and_goes_at_the_top_or_an_enemy ()
	{
		PlayerPrefs.SetInt ("LevelUp0", 30);
		Shoot ();
		// BulletSelect has removed itself by 0.5 s; at one bullet every 0.08 s that span gives
		// about 6, hence the range of 5 to 7.
		Host.Run (0.5f);
		Assert.Null (Find ("BulletSelect"));
		GameObject[] shots = Tagged ("Shot");
		Assert.InRange (shots.Length, 5, 7);
		Assert.All (shots, s => Assert.Equal ("Bullet27(Clone)", s.name));
		Assert.True (shots[0].transform.position.y > 1);
		// The top collider and an Enemy destroy a bullet, while the enemy_damage shot leaves it.
		Host.Enter (shots[0], Find ("top"));
		Host.Enter (shots[1], Find ("enemy"));
		Host.Enter (shots[2], Find ("shot"));
		Host.Frame ();
		Assert.True (shots[0] == null && shots[1] == null);
		Assert.False (shots[2] == null);
		PlayerPrefs.SetInt ("LevelUp0", 3);
		Shoot ();
		Host.Run (0.1f);
		Assert.Equal ("Bullet3(Clone)", Tagged ("Shot")[0].name);
	}

	[Fact]
	public void F3_coins_items_and_the_end_of_the_ship ()
	{
		PlayerPrefs.SetInt ("CharacterNo", 2);
		Shoot ();
		// With CharacterNo 2, coins 0 and 3 make 37.2 gold, shown truncated as 37.
		Host.Enter (Player, Drop (0));
		Host.Enter (Player, Drop (3));
		Assert.Equal (37.2f, St.St_GoldInt, 3);
		Assert.Equal ("37", Get<UILabel> ("GoldUILabel").text);
		// Item 4 turns on SuperShot and FlashAlpha and sends TimeResetKan to SuperShot once.
		Probe timer = Add<Probe> (Find ("SuperShot"));
		Host.Enter (Player, Drop (4));
		Assert.True (Find ("SuperShot").activeInHierarchy && Find ("FlashAlpha").activeInHierarchy);
		Assert.Equal (new[] { "TimeResetKan" }, timer.got);
		Host.Frame ();
		// The shot count stays flat for 0.5 s after the item, then grows once TimeStopKan "1"
		// reaches the player.
		int shots = Tagged ("Shot").Length;
		Host.Run (0.5f);
		Assert.Equal (shots, Tagged ("Shot").Length);
		Player.SendMessage ("TimeStopKan", "1");
		Host.Run (0.5f);
		Assert.True (Tagged ("Shot").Length > shots);
		Host.Enter (Player, Drop (6));
		Assert.True (Find ("Magnet").activeInHierarchy);
		Host.Enter (Player, Drop (5));
		Assert.True (Find ("Protect").activeInHierarchy);
		// With Protect on an enemy hit leaves the ship active.
		Host.Enter (Player, Find ("enemy"));
		Assert.True (Player.activeInHierarchy);
		// After TimeStopKan "2" a hit at 0.9 s still leaves the ship, but one 0.2 s later ends it
		// and turns off Magnet and Protect.
		Player.SendMessage ("TimeStopKan", "2");
		Host.Run (0.9f);
		Host.Enter (Player, Find ("enemy"));
		Assert.True (Player.activeInHierarchy);
		Host.Run (0.2f);
		Host.Enter (Player, Find ("enemy"));
		Assert.False (Player.activeInHierarchy || Find ("Magnet").activeInHierarchy || Find ("Protect").activeInHierarchy);
		// 3.1 s after the ship is gone PlayCount has gone from 0 to 1.
		Host.Run (3.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("PlayCount"));
	}

	[Fact]
	public void F3_character_3_revives_once_for_35_seconds ()
	{
		PlayerPrefs.SetInt ("CharacterNo", 3);
		Shoot ();
		// For character 3 the first hit starts the blinking instead of ending the ship.
		Host.Enter (Player, Find ("enemy"));
		Assert.True (Get<tenmetu> ("ship_render").enabled);
		Host.Run (1);
		// Hits at 1 s and 3.6 s after the revival bracket its 3.5 s: the first leaves the ship,
		// the second ends it.
		Host.Enter (Player, Find ("enemy"));
		Host.Run (2.6f);
		Assert.True (Player.activeInHierarchy);
		Host.Enter (Player, Find ("enemy"));
		Assert.False (Player.activeInHierarchy);
	}

	[Fact]
	public void F4_results_panel_bests_and_the_daily_reset ()
	{
		Shoot ();
		Find ("TimeManager").SetActiveRecursively (false);
		PlayerPrefs.SetInt ("PlayCount", 2);
		PlayerPrefs.SetInt ("TotalGold", 100);
		PlayerPrefs.SetInt ("BestScore", 30);
		// A stale date makes the first game over replace the daily best of 999 with this game's
		// 35.
		PlayerPrefs.SetString ("ToDayScore0", "20000101");
		PlayerPrefs.SetInt ("ToDayScore1", 999);
		St.St_GoldInt = 12.5f;
		St.St_ScoreInt = 35;
		St.Stobj.SendMessage ("SitudoByouKan", 20);
		St.Stobj.SendMessage ("gameover_comp2");
		// Prefs update between 2.9 s and 3.1 s after gameover_comp2: PlayCount 2 to 3, TotalGold
		// 100 plus 12.5 stored as 112, BestScore 30 to 35.
		Host.Run (2.9f);
		Assert.Equal (2, PlayerPrefs.GetInt ("PlayCount"));
		Host.Run (0.2f);
		Assert.Equal (3, PlayerPrefs.GetInt ("PlayCount"));
		Assert.Equal (112, PlayerPrefs.GetInt ("TotalGold"));
		Assert.Equal (35, PlayerPrefs.GetInt ("BestScore"));
		Assert.Equal (DateTime.Now.ToString ("yyyyMMdd"), PlayerPrefs.GetString ("ToDayScore0"));
		Assert.Equal (35, PlayerPrefs.GetInt ("ToDayScore1"));
		// Labels in order: gold, score, the SitudoByouKan value as 20%, play count, today's best
		// and the best score.
		Assert.Equal (new[] { "12.5", "35", "20%", "3", "35", "35" },
			new[] { "GoldInt", "Score", "Situdo", "PlayCount", "TodayScore", "TotalScore" }.Select (n => Get<UILabel> (n).text));
		// The finish panel and its buttons appear one second after the prefs are saved, while
		// TimeManager stays off.
		Assert.False (Find ("gamecomp").activeInHierarchy);
		Host.Run (1);
		Assert.True (Find ("gamecomp").activeInHierarchy && Find ("menu_button").activeInHierarchy && Find ("sns_button").activeInHierarchy);
		Assert.False (Find ("TimeManager").activeInHierarchy);

		// On the same day a lower score of 20 keeps the daily best at 35, while 50 replaces it.
		St.St_ScoreInt = 20;
		St.Stobj.SendMessage ("gameover_comp2");
		Host.Run (3.1f);
		Assert.Equal (35, PlayerPrefs.GetInt ("ToDayScore1"));
		St.St_ScoreInt = 50;
		St.Stobj.SendMessage ("gameover_comp2");
		Host.Run (3.1f);
		Assert.Equal (50, PlayerPrefs.GetInt ("ToDayScore1"));
	}

	[Fact]
	public void F4_status_panels_and_labels ()
	{
		Shoot ();
		Host.Run (0.2f);
		// Gold 7.9 shows as 7 and score 40 as 40.
		St.Stobj.SendMessage ("GoldKan", 7.9f);
		St.Stobj.SendMessage ("ScoreKan", 40f);
		Assert.Equal ("7", Get<UILabel> ("GoldUILabel").text);
		Assert.Equal ("40", Get<UILabel> ("ScoreUILAbel").text);
		St.Stobj.SendMessage ("SitudoUpdate", 30);
		St.Stobj.SendMessage ("BigWarningKan");
		St.Stobj.SendMessage ("FlashAlphaKan");
		Assert.True (Find ("SitudoObj").activeInHierarchy && Find ("BigWarningObj").activeInHierarchy && Find ("FlashAlpha").activeInHierarchy);
		// SitudoObj is off after 2.1 s, while BigWarningObj lasts until some point between 2.1 s
		// and 2.6 s.
		Host.Run (2.1f);
		Assert.False (Find ("SitudoObj").activeInHierarchy);
		Assert.True (Find ("BigWarningObj").activeInHierarchy);
		Host.Run (0.5f);
		Assert.False (Find ("BigWarningObj").activeInHierarchy);
	}

	[Fact]
	public void F5_muteki_blinks_and_protects_for_one_second ()
	{
		Play ("ck", () => {
			GameObject render = Obj ("render");
			Add<Renderer> (render);
			Add<tenmetu> (render).enabled = false;
			Add<ck> (Obj ("ck")).tenmetu = render.GetComponent<tenmetu> ();
		});
		// The muteki message enables the blinker, and St.muteki_boo stays true past 0.9 s and is
		// false by 1.1 s.
		Find ("ck").SendMessage ("muteki");
		Assert.True (Get<tenmetu> ("render").enabled && St.muteki_boo);
		Host.Run (0.9f);
		Assert.True (St.muteki_boo);
		Host.Run (0.2f);
		Assert.False (St.muteki_boo);
	}

	[Fact]
	public void F6_share_score_by_language ()
	{
		Play ("share", () => Scenes.Button<TwtterScore> ("TwtterScore", null));
		St.St_ScoreInt = 35;
		Host.Click (Find ("TwtterScore"));
		Host.language = SystemLanguage.Chinese;
		Host.Click (Find ("TwtterScore"));
		// The first click uses the default language and English text, the second, after switching
		// to Chinese, Chinese text; WebUtility.UrlEncode turns spaces into + in both expectations.
		Assert.Equal ("https://twitter.com/intent/tweet?&text=" + WebUtility.UrlEncode ("The mold is growing Score : 35\nhttp://moldgame.example/TheMoldIsGrowing/"), Host.openedUrls[0]);
		Assert.Contains (WebUtility.UrlEncode ("细菌增殖中 Score : 35"), Host.openedUrls[1]);
	}
}
