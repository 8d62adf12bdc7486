/*
 * Menu controller. Main registers this object in the static Stobj as a message target for other
 * buttons. Start requests stage CompNo + 1. Pausing the application freezes time and hides the ad,
 * and resuming restores time and shows the ad again. stage_select0 swaps the visible panels to the
 * loading panel and passes the stage name on as loading_start.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class menu_ngui : MonoBehaviour
{
	[NonSerialized]
	public static GameObject Stobj;
	public GameObject scroll_ngui;
	public GameObject main_ngui;
	public GameObject loading_ngui;
	public GameObject SNS;
	public menu_ngui () {}
	public void Start ()
	{
		Stobj.SendMessage("Stage_replace", (PlayerPrefs.GetInt("CompNo") + 1), SendMessageOptions.DontRequireReceiver);
	}
	
	public System.Collections.IEnumerator OnApplicationPause (System.Boolean pause)
	{
		// Ad calls sit in try blocks with empty catches, so an exception there is discarded and
		// the time-scale change still happens.
		if (pause)
		{
			try 
			{
				AdMobManager.instance.hide();
			}
			catch (System.Exception)
			{
			}
			Time.timeScale = 0;
		}
		else
		{
			// WaitForSeconds runs on scaled time, so the scale must be back at 1 before the wait
			// or the wait would never end.
			Time.timeScale = 1;
			yield return new WaitForSeconds(0.5f);
			try 
			{
				AdMobManager.instance.show();
			}
			catch (System.Exception)
			{
			}
		}
	}
	
	public void stage_select0 (System.String str)
	{
		this.main_ngui.SetActiveRecursively(false);
		this.loading_ngui.SetActiveRecursively(true);
		this.scroll_ngui.SetActiveRecursively(false);
		this.SNS.SetActiveRecursively(false);
		// The receiver is whatever object is registered in Stobj; it must handle loading_start.
		menu_ngui.Stobj.SendMessage("loading_start", str, SendMessageOptions.DontRequireReceiver);
	}
	
	public void scroll_nguiOn ()
	{
		this.scroll_ngui.SetActiveRecursively(true);
		this.main_ngui.SetActiveRecursively(false);
	}
	
	public void scroll_nguiOff ()
	{
		this.scroll_ngui.SetActiveRecursively(false);
		this.main_ngui.SetActiveRecursively(true);
	}
	
	public void Main ()
	{
		menu_ngui.Stobj = this.transform.gameObject;
	}
}
