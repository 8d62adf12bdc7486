/*
 * First-run initializer. When prefs_data is unset, it writes the defaults and saves them: a
 * timestamp, the game title, a device code, character 0, four ability values, four level values of
 * 1, zero scores and counts, and today's date. Later runs find prefs_data at 1 and change nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class prefas : MonoBehaviour
{
	public string gametitle;
	public bool android;
	private int deviseint;
	private float[] ability;
	private int[] LevelUp;
	
	public prefas ()
	{
		this.ability = new Single[4];
		this.LevelUp = new Int32[4];
	}
	
	public void Start ()
	{
		// GetInt returns 0 for a missing key, so this is true only on first launch. Setting the
		// key to 1 stops the block from running again.
		if ((PlayerPrefs.GetInt("prefs_data") == 0))
		{
			PlayerPrefs.SetInt("prefs_data", 1);
			PlayerPrefs.SetString("datetime", System.DateTime.Now.Ticks.ToString());
			PlayerPrefs.SetString("gametitle", this.gametitle);
			if (this.android)
			{
				this.deviseint = 1;
			}
			else
			{
				this.deviseint = 2;
			}
			// Device code 1 marks Android and 2 any other platform; new_info_loading uses it to
			// pick a download address.
			PlayerPrefs.SetInt("device", this.deviseint);
			PlayerPrefs.SetInt("CharacterNo", 0);
			this.ability[0] = 0.1f;
			this.ability[1] = 5;
			this.ability[2] = 10;
			this.ability[3] = 10;
			int i;
			i = 0;
			while ((i < this.ability.Length))
			{
				// Writes the keys ability0 to ability3. For example, ability0 becomes 0.1.
				PlayerPrefs.SetFloat(("ability" + i), this.ability[i]);
				i++;
			}
			this.LevelUp[0] = 1;
			this.LevelUp[1] = 1;
			this.LevelUp[2] = 1;
			this.LevelUp[3] = 1;
			int j;
			j = 0;
			while ((j < this.LevelUp.Length))
			{
				PlayerPrefs.SetInt(("LevelUp" + j), this.LevelUp[j]);
				j++;
			}
			PlayerPrefs.SetInt("BestScore", 0);
			// Stored as yyyyMMdd text along with a daily score of 0.
			PlayerPrefs.SetString("ToDayScore0", System.DateTime.Now.ToString("yyyyMMdd"));
			PlayerPrefs.SetInt("ToDayScore1", 0);
			PlayerPrefs.SetInt("PlayCount", 0);
			PlayerPrefs.SetInt("TotalGold", 0);
			PlayerPrefs.Save();
		}
	}
}
