/*
 * Shows a news panel at most once every two days. Start compares the saved timestamp with now. If
 * two days have passed, it localizes the sprites, shows the blocker and loading child, hides the
 * ad and saves a new timestamp. Otherwise the object destroys itself.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class new_info : MonoBehaviour
{
	[NonSerialized]
	public static GameObject Stobj;
	public GameObject new_info_loading;
	public GameObject block_collider;
	public UISprite demo;
	public UISprite download;
	public new_info () {}
	[NonSerialized]
	public static string[] str = new string[10];
	public System.Collections.IEnumerator Start ()
	{
		long ticks;
		// The saved value is a tick count stored as a string, written by prefas on first run or by
		// this method.
		ticks = Convert.ToInt64(PlayerPrefs.GetString("datetime"));
		// Ticks are 100 ns units, so dividing by 10,000,000 gives seconds. 172800 seconds is 48
		// hours.
		if ((((System.DateTime.Now.Ticks - ticks) / 10000000L) >= 172800))
		{
			if ((Application.systemLanguage).ToString() == "Japanese")
			{
				this.demo.spriteName = "demo_movie";
				this.download.spriteName = "download";
			}
			else
			{
				this.demo.spriteName = "demo_movie_en";
				this.download.spriteName = "download_en";
			}
			this.block_collider.SetActiveRecursively(true);
			this.new_info_loading.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.1f);
			try 
			{
				AdMobManager.instance.hide();
			}
			catch (System.Exception)
			{
			}
			PlayerPrefs.SetString("datetime", System.DateTime.Now.Ticks.ToString());
			PlayerPrefs.Save();
		}
		else
		{
			Destroy(this.gameObject as UnityEngine.Object);
		}
	}
	
	/// <summary>
	/// Called when the loading child finishes. It shows the ad again, removes the blocker, resumes
	/// time and removes the whole panel.
	/// </summary>
	public void new_info_loading_end ()
	{
		try 
		{
			AdMobManager.instance.show();
		}
		catch (System.Exception)
		{
		}
		this.block_collider.SetActiveRecursively(false);
		// Time is resumed here because new_info_loading sets the time scale to 0 while its image
		// is shown.
		Time.timeScale = 1;
		Destroy(this.gameObject as UnityEngine.Object);
	}
	
	public void Main ()
	{
		new_info.Stobj = this.transform.gameObject;
	}
}
