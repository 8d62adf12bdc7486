/*
 * Starts a scene load by name or by build index. Debug builds load synchronously. Other builds
 * load asynchronously and hold activation until progress reaches 0.9, when Update lets the scene
 * switch. If a progress object is assigned, its x scale grows as a bar during the load.
 */
using UnityEngine;
using System;

[Serializable]
public class loading_button : MonoBehaviour
{
	private float Max;
	private AsyncOperation ao;
	private float de;
	private bool plogress;
	private bool up_start;
	public GameObject plogress_obj;
	private string str;
	public loading_button () {}
	public void loading_start (System.String str)
	{
		// Enabling the component lets Update poll the async operation.
		this.enabled = true;
		// Time scale is global, so resetting it here keeps a paused scale from carrying into the
		// load.
		Time.timeScale = 1;
		if (Debug.isDebugBuild)
		{
			Application.LoadLevel(str);
		}
		else if ((this.plogress_obj == null))
		{
			this.ao = Application.LoadLevelAsync(str);
			this.ao.priority = 0;
			this.ao.allowSceneActivation = false;
			this.up_start = true;
		}
		else
		{
			Vector3 localScale;
			// Max keeps the bar's full width and de is the 10% starting width. For example, a
			// width of 5 gives Max 5 and de 0.5.
			this.Max = this.plogress_obj.transform.localScale.x;
			this.de = (this.plogress_obj.transform.localScale.x * 0.1f);
			float x;
			x = this.de;
			localScale = this.plogress_obj.transform.localScale;
			localScale.x = x;
			this.plogress_obj.transform.localScale = localScale;
			this.ao = Application.LoadLevelAsync(str);
			this.ao.priority = 0;
			this.ao.allowSceneActivation = false;
			this.plogress = true;
			this.up_start = true;
		}
	}
	
	/// <summary>
	/// Same flow as loading_start, but it loads by build index instead of by scene name.
	/// </summary>
	public void loading_start_int (int str)
	{
		this.enabled = true;
		Time.timeScale = 1;
		if (Debug.isDebugBuild)
		{
			Application.LoadLevel(str);
		}
		else if ((this.plogress_obj == null))
		{
			this.ao = Application.LoadLevelAsync(str);
			this.ao.priority = 0;
			this.ao.allowSceneActivation = false;
			this.up_start = true;
		}
		else
		{
			Vector3 localScale;
			this.Max = this.plogress_obj.transform.localScale.x;
			this.de = (this.plogress_obj.transform.localScale.x * 0.1f);
			float x;
			x = this.de;
			localScale = this.plogress_obj.transform.localScale;
			localScale.x = x;
			this.plogress_obj.transform.localScale = localScale;
			this.ao = Application.LoadLevelAsync(str);
			this.ao.priority = 0;
			this.ao.allowSceneActivation = false;
			this.plogress = true;
			this.up_start = true;
		}
	}
	
	public void Update ()
	{
		bool started = true;
		bool loading = this.up_start;
		if (loading == started)
		{
			if (this.plogress)
			{
				float x;
				UnityEngine.Vector3 vector;
				// Width is Max * progress + de. With Max 5 and de 0.5, progress 0.9 gives 5.0, so
				// the bar reaches full width just as activation is allowed.
				x = ((this.Max * this.ao.progress) + this.de);
				vector = this.plogress_obj.transform.localScale;
				vector.x = x;
				this.plogress_obj.transform.localScale = vector;
			}
			// An async load with activation disabled stops at 0.9 progress, so 0.9 is the point at
			// which to let the scene activate.
			if ((this.ao.progress >= 0.9f))
			{
				this.ao.allowSceneActivation = true;
			}
		}
	}
}
