/*
 * Shows or hides the AdMob banner at start according to show_on, through AdMobManager.instance.
 * Any exception, including one from a missing instance, is swallowed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class admob_show : MonoBehaviour
{
  public bool show_on;
  
  
  public virtual void Start()
  {
    try
    {
		  
      bool expected = true;
      bool showFlag = this.show_on;
      if ( expected == showFlag )
      {
		AdMobManager.instance.show();
      }
      else if ( !showFlag )
      {
AdMobManager.instance.hide();
      }
    }
    catch ( Exception )
    {
    }
  }
  
  public virtual void Main()
  {
  }
}
