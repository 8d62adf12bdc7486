using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class new_info_loading : MonoBehaviour
{
	public GameObject new_info_loading_img;
	public GameObject ngui_button;
	private Texture2D texture;
	private float t_height;
	private float t_width;
	private float posiX;
	private float posiY;
	private string[] str;
	private string url;
	
	public new_info_loading ()
	{
		this.str = new String[10];
	}
	
	public System.Collections.IEnumerator Start ()
	{
		UnityEngine.WWW www;
		string[] strs;
		UnityEngine.WWW www2;
		// Disabled components get no OnGUI calls, so nothing is drawn until the texture has
		// loaded.
		this.enabled = false;
		this.new_info_loading_img.SetActiveRecursively(true);
		www = new WWW("http://news.example/_new/index.txt");
		yield return www;
		if (!(string.IsNullOrEmpty(www.error)))
		{
			this.transform.parent.gameObject.SendMessage("new_info_loading_end", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			strs = www.text.Split(new char[]{"\n"[0]});
			// Index 8 is read next, so at least nine lines are required.
			if ((strs.Length <= 8))
			{
				this.transform.parent.gameObject.SendMessage("new_info_loading_end", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				if ((PlayerPrefs.GetString("gametitle") == strs[8].ToString()))
				{
					this.transform.parent.gameObject.SendMessage("new_info_loading_end", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					www2 = null;
					if (((Application.systemLanguage).ToString() == "Japanese"))
					{
						www2 = new WWW(strs[2]);
					}
					else
					{
						www2 = new WWW(strs[1]);
					}
					yield return www2;
					if (!(string.IsNullOrEmpty(www2.error)))
					{
						this.transform.parent.gameObject.SendMessage("new_info_loading_end", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						this.enabled = true;
						this.texture = www2.texture;
						// The image is a square half the screen height, centered horizontally and
						// placed 5% from the top. On 1280x720 that is 360x360 at (460, 36).
						this.t_height = (Screen.height * 0.5f);
						this.t_width = this.t_height;
						this.posiX = (Screen.width / 2) - (this.t_width / 2);
						this.posiY = (Screen.height * 0.05f);
						this.str = strs;
						// Time stays paused while the image is shown, until new_info_loading_end
						// sets it back to 1.
						Time.timeScale = 0;
					}
				}
			}
		}
		// Reached on every path once the coroutine finishes, including the early exits.
		this.new_info_loading_img.SetActiveRecursively(false);
		this.ngui_button.SetActiveRecursively(true);
	}
	
	public void OnGUI ()
	{
		Rect rect;
		GUI.depth = 1;
		rect = new Rect(this.posiX, this.posiY, this.t_width, this.t_height);
		GUI.DrawTexture(rect, this.texture);
	}
	
	public void new_info_demo ()
	{
		if ((Application.systemLanguage).ToString() == "Japanese")
		{
			this.url = this.str[6];
		}
		else
		{
			this.url = this.str[5];
		}
		Application.OpenURL(this.url);
	}
	
	public void new_info_download ()
	{
		// prefas writes 1 for Android and 2 otherwise. Any value other than 0, 1 or 2 leaves url
		// as it was before.
		if ((PlayerPrefs.GetInt("device") == 0))
		{
			this.url = this.str[7];
		}
		else if ((PlayerPrefs.GetInt("device") == 1))
		{
			this.url = this.str[3];
		}
		else if ((PlayerPrefs.GetInt("device") == 2))
		{
			this.url = this.str[4];
		}
		Application.OpenURL(this.url);
	}
}
