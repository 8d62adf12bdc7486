// The engine's part: the game's scenes, built in code from the game's own components and wired
// as the scene files would wire them (objects, names, tags, parents, prefabs, fields).
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		// The order of registration is the build index: title is 0, menu is 1, and stages "1" to
		// "30" are 2 to 31, all built by Stage.
		Host.AddScene ("title", Title);
		Host.AddScene ("menu", Menu);
		for (int i = 1; i <= 30; i++) Host.AddScene (i.ToString (), Stage);
	}

	public static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		// Deactivating right away makes children attached later inactive in the hierarchy too, so
		// they get no Awake when the scene goes live and Host.Click ignores them.
		if (!active) go.SetActiveRecursively (false);
		return go;
	}

	public static T Add<T> (GameObject go) where T : Component { return go.AddComponent<T> (); }

	// Gives each empty object or widget field of c an object of its own, named as the field, under parent.
	public static T Fill<T> (T c, GameObject parent) where T : Component
	{
		// Only public instance fields are filled, and a field that is already set is kept, so
		// callers set the objects they need made another way before calling Fill; abstract script
		// types and non-script components stay null.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (c) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue (c, Obj (f.Name, parent));
			else if (typeof(MonoBehaviour).IsAssignableFrom (f.FieldType) && !f.FieldType.IsAbstract)
				f.SetValue (c, Obj (f.Name, parent).AddComponent (f.FieldType));
		}
		return c;
	}

	public static GameObject Button<T> (string name, GameObject parent) where T : MonoBehaviour
	{
		GameObject go = Obj (name, parent);
		// The collider lets a button be switched off for taps: Host.Click skips an object whose
		// collider is disabled, while an active object with no collider is always tappable.
		Add<BoxCollider> (go);
		Add<T> (go);
		return go;
	}

	public static void Title ()
	{
		TitleLogo logo = Add<TitleLogo> (Obj ("TitleLogo"));
		logo.Sprite = Add<UISprite> (logo.gameObject);
		GameObject movie = Obj ("TitleMovie");
		Add<AudioSource> (movie);
		TitleMovie tm = Add<TitleMovie> (movie);
		tm.load = Add<loading_auto> (movie);
		// loading_auto starts the menu load from OnEnable, and disabled it gets no OnEnable when
		// Load activates the scene, so the load waits until something enables it.
		tm.load.enabled = false;
		tm.label = Add<UILabel> (Obj ("SkipLabel"));
		GameObject ani = Obj ("TitleAnimation");
		tm.anime = Add<Animation> (ani);
		Add<TitleAni> (ani).TitleMovie = movie;
		Button<TitleSkip> ("TitleSkip", null).GetComponent<TitleSkip> ().loading_auto = tm.load;
	}

	public static void Menu ()
	{
		Add<prefas> (Obj ("prefas")).gametitle = "mold";
		GameObject root = Obj ("menu_ngui");
		Add<AudioSource> (root);
		menu_bgm bgm = Add<menu_bgm> (root);
		bgm.MenuBgm_intro = new AudioClip ("MenuBgm_intro", 4);
		bgm.MenuBgm_loop = new AudioClip ("MenuBgm_loop", 30);
		// Fill gives each empty object field of menu_ngui a child of root named as the field, so
		// scroll_ngui, loading_ngui, main_ngui and SNS exist for the lines below.
		menu_ngui menu = Fill (Add<menu_ngui> (root), root);
		// Objects placed later under these two panels, such as bar, scroll_nguiOff and the stage
		// entries, start inactive with them.
		menu.scroll_ngui.SetActiveRecursively (false);
		menu.loading_ngui.SetActiveRecursively (false);
		Add<loading_button> (root).plogress_obj = Obj ("bar", menu.loading_ngui);
		Add<StageNameReplaceMenu> (root).TargetLabel = Add<UILabel> (Obj ("NextLabel", menu.main_ngui));
		root.GetComponent<StageNameReplaceMenu> ().TargetLabel.text = "NEXT ";
		Button<next_button> ("next_button", menu.main_ngui);
		Button<stage_select> ("stage_select", menu.main_ngui);
		Button<twtter> ("twtter", menu.SNS);
		Button<scroll_nguiOff> ("scroll_nguiOff", menu.scroll_ngui);
		// Twenty-five entries named "1" to "25", each holding its own label and sprite on the same
		// object.
		for (int i = 1; i <= 25; i++) {
			stage_del entry = Add<stage_del> (Obj (i.ToString (), menu.scroll_ngui));
			entry.label = Add<UILabel> (entry.gameObject);
			entry.splite = Add<UISprite> (entry.gameObject);
		}
		Add<admob_show> (Obj ("admob_show")).show_on = true;
		// With a null parent the filled objects are roots; new_info_loading is then moved under
		// info so that it is activated and destroyed with it.
		new_info info = Fill (Add<new_info> (Obj ("new_info")), null);
		info.block_collider.SetActiveRecursively (false);
		GameObject loading = info.new_info_loading;
		loading.transform.parent = info.transform;
		loading.SetActiveRecursively (false);
		new_info_loading nl = Fill (Add<new_info_loading> (loading), loading);
		nl.new_info_loading_img.SetActiveRecursively (false);
		nl.ngui_button.SetActiveRecursively (false);
		Button<new_download> ("new_download", nl.ngui_button).GetComponent<new_download> ().new_info = loading;
	}

	// A side-scrolling stage; the scene's name is its number.
	public static void Stage ()
	{
		GameObject stobj = Obj ("St");
		St st = Add<St> (stobj);
		// Built as a prefab, the coin gets no messages until it is cloned, and all seven coin
		// fields share this one object.
		GameObject coin = Host.Prefab (() => Obj ("Coin1"));
		st.CoinObj1 = st.CoinObj2 = st.CoinObj3 = st.CoinObj4 = st.CoinObj5 = st.CoinObj6 = st.CoinObj7 = coin;
		GameObject ui = Obj ("UI Root");
		status_ngui_manager status = Add<status_ngui_manager> (stobj);
		Add<StageName_replace> (stobj).TargetLabel = Add<UILabel> (Obj ("StageLabel", ui));
		stobj.GetComponent<StageName_replace> ().TargetLabel.text = "STAGE ";
		Add<loading_button> (stobj);
		// These are set before Fill so that Fill keeps them; they start inactive under ui.
		status.gameover = Obj ("gameover", ui, false);
		status.poause_now = Obj ("poause_now", ui, false);
		status.gamecomp = Obj ("gamecomp", ui, false);
		status.block_collider = Obj ("block_collider", ui, false);
		status.menu_button = Button<menu_button> ("menu_button", ui);
		status.menu_button.SetActiveRecursively (false);
		Fill (status, ui);
		Button<pause> ("pause", ui);
		// reopen and pause_menu sit under poause_now, so they can't be tapped until that panel is
		// activated.
		Button<reopen> ("reopen", status.poause_now);
		Button<menu_button> ("pause_menu", status.poause_now);
		Button<repeat_button> ("repeat_button", status.gameover);
		Button<nextstage_button> ("nextstage_button", status.gamecomp);
		Button<jump_button> ("jump_button", ui);

		GameObject camera = Obj ("Main Camera");
		camera.transform.position = new Vector3 (0, 0, -10);
		Add<Camera> (camera);
		st.kamera = camera;
		GameObject player = Obj ("Player", Obj ("2D Side Scroller"));
		player.tag = "Player";
		st.player = player;
		SidescrollControl control = Add<SidescrollControl> (player);
		SmoothFollow2D follow = Add<SmoothFollow2D> (camera);
		follow.target = player.transform;
		control.kamera = camera.camera;
		control.M_skin = 0.1f;
		control.jump_gravity = 3;
		control.player_render = Obj ("render", player);
		Add<Renderer> (control.player_render);
		// tenmetu starts blinking from OnEnable, so it is disabled here to stay idle when the
		// scene goes live; its onenabled method switches it back on.
		Add<tenmetu> (control.player_render).enabled = false;
		control.player_run = Add<ParticleSystem> (Obj ("run", player));
		GameObject animator = Obj ("animator", player);
		Add<Animator> (animator);
		control.animator = Add<player_animator> (animator);
		control.M_anchor = Obj ("M_anchor", ui);
		// With the default 800 by 480 screen, an orthographic size of 5 and the camera at the
		// origin, a world unit is 48 pixels, so WorldToScreenPoint puts this anchor at (112, 96).
		control.M_anchor.transform.position = new Vector3 (-6, -3, 0);
		control.M_left = Add<UISprite> (Obj ("M_left", ui));
		control.M_right = Add<UISprite> (Obj ("M_right", ui));
		control.catchzone = Obj ("catchzone", player);
		Add<TransformChild> (control.catchzone);
		control.dead_hit_coli = Obj ("dead_hit_coli", player);
	}
}
