// The start: loads the title scene, drives frames and taps where a player would, and prints what
// the game's scripts show.
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Prints one reading, indented under the step that produced it.
	/// </summary>
	static void Show (string what, object value) { Console.WriteLine ("  " + what + ": " + value); }
	/// <summary>
	/// Host.Find takes the first object of that name that isn't destroyed, inactive ones included;
	/// with no match it returns null and this call throws.
	/// </summary>
	static T Get<T> (string name) where T : Component { return Host.Find (name).GetComponent<T> (); }

	static void Main ()
	{
		Host.echo = true;
		// Load looks scenes up by name, so they must be registered first; "title" becomes index 0.
		Scenes.Register ();
		Host.Load ("title");
		// Load has already run Awake, Main and OnEnable, so this frame runs Start and the first
		// Update before anything is read.
		Host.Frame ();
		Show ("logo", Get<UISprite> ("TitleLogo").spriteName);
		Show ("skip label", Get<UILabel> ("SkipLabel").text);
		// At 0.02 s a frame, 2.5 s is 125 frames and 0.2 s is 10.
		Host.Run (2.5f);
		Show ("title animation", Get<Animation> ("TitleAnimation").playing);
		Console.WriteLine ("tap TitleSkip");
		Host.Click (Host.Find ("TitleSkip"));
		// Host switches scenes only at the end of a frame, so these frames give a load started by
		// the tap time to finish.
		Host.Run (0.2f);

		Host.Frame ();
		Show ("next stage label", Get<UILabel> ("NextLabel").text);
		Console.WriteLine ("tap twtter");
		Host.Click (Host.Find ("twtter"));
		Console.WriteLine ("tap next_button");
		Host.Click (Host.Find ("next_button"));
		Host.Frame ();
		Show ("loading bar width", Host.Find ("bar").transform.localScale.x);
		Host.Run (0.2f);

		Host.Frame ();
		Show ("stage label", Get<UILabel> ("StageLabel").text);
		GameObject player = Host.Find ("Player");
		Show ("player", player.transform.position);
		Console.WriteLine ("touch right of the stick");
		// The touch stays in Host.touches, so it counts as held on every frame until the list is
		// cleared after 3 s.
		Host.touches.Add (new Touch (new Vector2 (300, 100), TouchPhase.Stationary));
		Host.Run (1.5f);
		Show ("player at 1.5 s (held)", player.transform.position);
		Host.Run (1.5f);
		Show ("player at 3 s", player.transform.position);
		Host.touches.Clear ();
		Console.WriteLine ("press jump_button");
		Host.Press (Host.Find ("jump_button"), true);
		Host.Run (0.2f);
		Show ("player in the air", player.transform.position);
		Host.Press (Host.Find ("jump_button"), false);
		Host.Run (1.5f);
		Show ("player landed", player.transform.position);

		Console.WriteLine ("tap pause");
		Host.Click (Host.Find ("pause"));
		Host.Frame ();
		// Frame scales deltaTime and the coroutine clock by this value, so at 0 WaitForSeconds
		// waits stop advancing while Update still runs.
		Show ("time scale", Time.timeScale);
		Console.WriteLine ("tap reopen");
		Host.Click (Host.Find ("reopen"));
		Host.Frame ();
		Show ("time scale", Time.timeScale);
		Console.WriteLine ("tap pause, then the menu button");
		Host.Click (Host.Find ("pause"));
		// pause_menu sits under poause_now, which starts inactive, so this second tap reaches it
		// only if the first one activated that panel.
		Host.Click (Host.Find ("pause_menu"));
		Host.Run (0.2f);
		Host.Frame ();
		Show ("next stage label", Get<UILabel> ("NextLabel").text);
		// Errors gather script and coroutine exceptions, unknown scenes and missing required
		// receivers, and any of them makes the exit code 1.
		if (Host.errors.Count > 0) Environment.Exit (1);
	}
}
