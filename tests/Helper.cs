// The tests' one shared helper: a fresh engine for each test, and scenes built as the game's are.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		Host.Reset ();
		St.gameovera = St.muteki_boo = St.jumpbutton = St.sora_jump = false;
	}

	public virtual void Dispose () { Assert.True (Host.errors.Count == 0, string.Join ("\n", Host.errors)); }

	// Registers a scene built by build (before the game's own), and loads it.
	protected static void Play (string name, Action build)
	{
		Host.AddScene (name, build);
		Scenes.Register ();
		Host.Load (name);
	}

	protected static GameObject Obj (string name, GameObject parent = null, bool active = true) { return Scenes.Obj (name, parent, active); }
	protected static T Add<T> (GameObject go) where T : Component { return go.AddComponent<T> (); }
	protected static GameObject Find (string name) { return Host.Find (name); }
	protected static T Get<T> (string name) where T : Component { return Host.Find (name).GetComponent<T> (); }
	protected static GameObject Prefab (string name) { return Host.Prefab (() => Obj (name)); }
	protected static GameObject Player { get { return Find ("Player"); } }
	protected static SidescrollControl Control { get { return Get<SidescrollControl> ("Player"); } }
}

// Records the messages that reach it: hooks of parts outside the game's code.
public class Probe : MonoBehaviour
{
	public readonly List<string> got = new List<string> ();
	void BuyYesKan () { got.Add ("BuyYesKan"); }
	void enemy_dead () { got.Add ("enemy_dead"); }
	void player_jumpBgm1 () { got.Add ("player_jumpBgm1"); }
	void PlayerRun_BGM1 () { got.Add ("PlayerRun_BGM1"); }
	void HitOnTrigger () { got.Add ("HitOnTrigger"); }
	void pepper_get (string name) { got.Add ("pepper_get " + name); }
	void TimeResetKan () { got.Add ("TimeResetKan"); }
	void RigidFall_BGM1 (string name) { got.Add ("RigidFall_BGM1 " + name); }
}
