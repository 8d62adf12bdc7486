/*
 * Drives the title screen. Start sets the skip label by system language, then after 2 s plays the
 * animation and the audio. loading stops both and enables the assigned loading_auto component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TitleMovie : MonoBehaviour
{
 public Animation anime;
  public AudioClip TitleBgm;
 public loading_auto load;
 public UILabel label;
  
  public virtual IEnumerator Start()
  {
	  if(((object)Application.systemLanguage).ToString()=="Japanese")
	  {
		  label.text="スキップ";
	  }
	  else
	  {
		 label.text="Skip";
	  }
	   yield return new WaitForSeconds(2.0f);
     anime.animation.Play();
	this.audio.Play();
	yield return new WaitForSeconds(4.0f);
  }
  
  public virtual void loading()
  {
	  this.audio.Stop();
	  anime.animation.Stop();
	  load.enabled = true;
  }
  
  public virtual void Main()
  {
  }
}
