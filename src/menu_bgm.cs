/*
 * Plays the intro clip once, then switches to the looping clip and disables itself. With no intro
 * clip, it loops the main clip at once.
 */
using UnityEngine;
using System;

[Serializable]
public class menu_bgm : MonoBehaviour
{
	private AudioSource main;
	public AudioClip MenuBgm_intro;
	public AudioClip MenuBgm_loop;
	public menu_bgm () {}
	public void Start ()
	{
		if ((MenuBgm_intro == null))
		{
			this.main.clip = this.MenuBgm_loop;
			this.main.loop = true;
			this.main.Play();
			this.enabled = false;
		}
		else
		{
			this.main.clip = this.MenuBgm_intro;
			this.main.Play();
		}
	}
	
	public void Update ()
	{
		// Once the intro has finished, isPlaying turns false. The loop clip then starts, and
		// disabling the component stops further checks.
		if ((this.main.isPlaying == false))
		{
			this.main.clip = this.MenuBgm_loop;
			this.main.loop = true;
			this.main.Play();
			this.enabled = false;
		}
	}
	
	public void bgm_on1 () {}
	public void bgm_off1 () {}
	public void Main ()
	{
		// main is assigned only here, and Start and Update both use it.
		this.main = this.GetComponent(typeof(AudioSource)) as AudioSource;
	}
}
