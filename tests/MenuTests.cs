/*
 * These tests cover the title and menu scenes. Each test registers the game's scenes, loads one of
 * them and runs a frame so its scripts set themselves up. It then acts on the scene with clicks,
 * GUI taps, touches or messages, and checks sprites, labels, audio, PlayerPrefs, the ad state or
 * the loaded level. MenuTests.Menu can first write prefs that make the menu see a player who has
 * reached a given stage.
 */
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void T1_logo_by_language ()
	{
		Scenes.Register ();
		// The title scene is reloaded for each language, and the asserts expect French to use the
		// same logo as the other European languages.
		foreach (var pair in new[] { (SystemLanguage.Japanese, "LogoImg_jp"), (SystemLanguage.Korean, "LogoImg_ko"),
			(SystemLanguage.Chinese, "LogoImg_ch"), (SystemLanguage.French, "LogoImg_eu") }) {
			Host.language = pair.Item1;
			Host.Load ("title");
			Host.Frame ();
			Assert.Equal (pair.Item2, Get<UISprite> ("TitleLogo").spriteName);
		}
	}

	[Fact]
	public void T2_movie_plays_and_its_animation_event_loads_the_menu ()
	{
		Host.language = SystemLanguage.Japanese;
		Scenes.Register ();
		Host.Load ("title");
		Host.Frame ();
		Assert.Equal ("スキップ", Get<UILabel> ("SkipLabel").text);
		// The title animation is not playing at 1.9 seconds but is playing at 2.1, so it starts
		// between those times.
		Host.Run (1.9f);
		Assert.False (Get<Animation> ("TitleAnimation").isPlaying);
		Host.Run (0.2f);
		Assert.True (Get<Animation> ("TitleAnimation").isPlaying);
		Assert.True (Get<AudioSource> ("TitleMovie").isPlaying);
		// Sending "scri" stands in for the animation event. It stops both the movie audio and the
		// animation, and the menu is expected to have loaded within 0.2 seconds.
		Find ("TitleAnimation").SendMessage ("scri", SendMessageOptions.DontRequireReceiver);
		Assert.False (Get<AudioSource> ("TitleMovie").isPlaying);
		Assert.False (Get<Animation> ("TitleAnimation").isPlaying);
		Host.Run (0.2f);
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void T3_skip_loads_the_menu ()
	{
		Scenes.Register ();
		Host.Load ("title");
		Host.Frame ();
		Host.Click (Find ("TitleSkip"));
		Host.Run (0.2f);
		Assert.Equal ("menu", Application.loadedLevelName);
	}
}

public class MenuTests : GameTest
{
	void Menu (int compNo = -1)
	{
		// A compNo of 0 or more writes prefs_data, CompNo and the current time. The default of -1
		// writes nothing and leaves PlayerPrefs as they are.
		if (compNo >= 0) { PlayerPrefs.SetInt ("prefs_data", 1); PlayerPrefs.SetInt ("CompNo", compNo); PlayerPrefs.SetString ("datetime", System.DateTime.Now.Ticks.ToString ()); }
		Scenes.Register ();
		Host.Load ("menu");
		Host.Frame ();
	}

	[Fact]
	public void M1_first_run_defaults_once ()
	{
		Scenes.Register ();
		Host.Load ("menu");
		// The android flag is set after Load but before the first Frame, so it is already in place
		// when the first-run defaults are written. The test expects device 1.
		Get<prefas> ("prefas").android = true;
		Host.Frame ();
		Assert.Equal (1, PlayerPrefs.GetInt ("device"));
		Assert.Equal ("mold", PlayerPrefs.GetString ("gametitle"));
		Assert.Equal (0.1f, PlayerPrefs.GetFloat ("ability0"));
		Assert.Equal (10f, PlayerPrefs.GetFloat ("ability3"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelUp3"));
		// Passing a default of 9 and getting 0 shows that CharacterNo was written as 0, not left
		// missing.
		Assert.Equal (0, PlayerPrefs.GetInt ("CharacterNo", 9));
		PlayerPrefs.SetInt ("CharacterNo", 2);
		// After a second load CharacterNo keeps the 2 set by the test, so the defaults are not
		// written again.
		Host.Load ("menu");
		Host.Frame ();
		Assert.Equal (2, PlayerPrefs.GetInt ("CharacterNo"));
		Assert.Equal (1, PlayerPrefs.GetInt ("device"));
	}

	[Fact]
	public void M1_device_2_when_not_android ()
	{
		Menu ();
		Assert.Equal (2, PlayerPrefs.GetInt ("device"));
	}

	[Fact]
	public void M2_next_stage_label ()
	{
		Menu ();
		// The expected labels fit a next stage of CompNo + 1 with five stages per world. No CompNo
		// gives stage 1, "1-1", and CompNo 6 gives stage 7, "2-2".
		Assert.Equal ("NEXT 1-1", Get<UILabel> ("NextLabel").text);
		Menu (6);
		Assert.Equal ("NEXT 2-2", Get<UILabel> ("NextLabel").text);
	}

	[Fact]
	public void M3_M4_stage_list_scrolls_open_and_keeps_stages_up_to_the_next ()
	{
		Host.language = SystemLanguage.Japanese;
		Menu (2);
		Host.Click (Find ("stage_select"));
		Assert.True (Find ("scroll_ngui").activeInHierarchy);
		Assert.False (Find ("main_ngui").activeInHierarchy);
		// The stage list fills in over two frames. With CompNo 2 it holds entries up to "3" and no
		// "4".
		Host.Frames (2);
		Assert.NotNull (Find ("3"));
		Assert.Null (Find ("4"));
		Assert.Equal ("StageNo_ja", Get<UISprite> ("1").spriteName);
		Host.Click (Find ("scroll_nguiOff"));
		Assert.False (Find ("scroll_ngui").activeInHierarchy);
		Assert.True (Find ("main_ngui").activeInHierarchy);
	}

	[Fact]
	public void M5_next_button_loads_the_next_stage_with_the_progress_bar ()
	{
		Menu (4);
		Host.Click (Find ("next_button"));
		Assert.False (Find ("main_ngui").activeInHierarchy);
		Assert.True (Find ("loading_ngui").activeInHierarchy);
		// After two frames the loading bar has grown past 0.1. Four frames later level "5" is
		// loaded, one past CompNo 4.
		Host.Frames (2);
		Assert.True (Find ("bar").transform.localScale.x > 0.1f);
		Host.Frames (4);
		Assert.Equal ("5", Application.loadedLevelName);
	}

	[Fact]
	public void M5_debug_build_loads_directly_and_by_index ()
	{
		Menu ();
		Host.debugBuild = true;
		// In a debug build the next button loads level "1" within one frame, with no loading bar.
		Host.Click (Find ("next_button"));
		Host.Frame ();
		Assert.Equal ("1", Application.loadedLevelName);
		Host.debugBuild = false;
		// The test expects loading_start_int(3) to end on the level named "2" within five frames.
		Add<loading_button> (Obj ("loader")).loading_start_int (3);
		Host.Frames (5);
		Assert.Equal ("2", Application.loadedLevelName);
	}

	[Fact]
	public void M6_intro_then_loop ()
	{
		Menu ();
		AudioSource main = Get<AudioSource> ("menu_ngui");
		Assert.Equal ("MenuBgm_intro", main.clip.name);
		// The intro clip is swapped for the looping clip by 4.1 seconds, and the looping clip
		// plays with loop set.
		Host.Run (4.1f);
		Assert.Equal ("MenuBgm_loop", main.clip.name);
		Assert.True (main.loop && main.isPlaying);
		Scenes.Register ();
		Host.Load ("menu");
		// With no intro clip set before the first frame, the menu starts straight on the loop and
		// menu_bgm disables itself.
		Get<menu_bgm> ("menu_ngui").MenuBgm_intro = null;
		Host.Frame ();
		Assert.Equal ("MenuBgm_loop", Get<AudioSource> ("menu_ngui").clip.name);
		Assert.False (Get<menu_bgm> ("menu_ngui").enabled);
	}

	[Fact]
	public void M8_ads_follow_show_on_the_sample_buttons_and_the_app_pause ()
	{
		Menu ();
		Assert.True (AdMobManager.instance.shown);
		// An admob_show with show_on false hides the ad. The Sample GUI taps then show it at y
		// 150, hide it at y 50 and count a refresh at y 250.
		Play ("ads", () => { Add<admob_show> (Obj ("admob")).show_on = false; Add<Sample> (Obj ("sample")); });
		Host.Frame ();
		Assert.False (AdMobManager.instance.shown);
		Host.guiClick = new Vector2 (10, 150);
		Host.Frame ();
		Assert.True (AdMobManager.instance.shown);
		Host.guiClick = new Vector2 (10, 50);
		Host.Frame ();
		Assert.False (AdMobManager.instance.shown);
		Host.guiClick = new Vector2 (10, 250);
		Host.Frame ();
		Assert.Equal (1, AdMobManager.instance.refreshes);

		Menu ();
		// Pausing hides the ad and sets timeScale to 0, and resuming sets it back to 1. The ad
		// comes back between 0.4 and 0.6 seconds later.
		Find ("menu_ngui").SendMessage ("OnApplicationPause", true);
		Assert.False (AdMobManager.instance.shown);
		Assert.Equal (0, Time.timeScale);
		Find ("menu_ngui").SendMessage ("OnApplicationPause", false);
		Assert.Equal (1, Time.timeScale);
		Host.Run (0.4f);
		Assert.False (AdMobManager.instance.shown);
		Host.Run (0.2f);
		Assert.True (AdMobManager.instance.shown);
	}

	[Fact]
	public void M9_share_by_language ()
	{
		Menu ();
		Host.Click (Find ("twtter"));
		Host.language = SystemLanguage.Korean;
		// The first click uses the default language and gives the English tweet URL. The second
		// click, in Korean, must carry the Korean text.
		Host.Click (Find ("twtter"));
		Assert.Equal ("https://twitter.com/intent/tweet?&text=" + WebUtility.UrlEncode ("The mold is growing http://moldgame.example/TheMoldIsGrowing/"), Host.openedUrls[0]);
		Assert.Contains (WebUtility.UrlEncode ("곰팡이 증식 중"), Host.openedUrls[1]);
	}

	[Fact]
	public void M10_buy_button_follows_the_gold ()
	{
		Menu ();
		// The Probe on menu_ngui records whether the Yes button sends BuyYesKan there.
		Probe probe = Add<Probe> (Find ("menu_ngui"));
		GameObject yes = Obj ("Yes");
		Add<BoxCollider> (yes);
		Yes button = Add<Yes> (yes);
		button.YesBackGround = Add<UISprite> (yes);
		yes.SendMessage ("NoGoldFound");
		// After NoGoldFound the button is dimmed to alpha 0.25 and a click sends nothing. After
		// GoldFound it is fully opaque and one click sends BuyYesKan once.
		Host.Click (yes);
		Assert.Equal (0.25f, button.YesBackGround.color.a);
		Assert.Empty (probe.got);
		yes.SendMessage ("GoldFound");
		Host.Click (yes);
		Assert.Equal (1f, button.YesBackGround.color.a);
		Assert.Equal (new[] { "BuyYesKan" }, probe.got);
	}
}
