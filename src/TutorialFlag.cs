/*
 * Shows tutorial panels. Start fills the label words by system language and, on a first play,
 * shows panel one with movement stopped. TutoTriger is sent by TutorialFlag2 triggers with their
 * object name: it stops movement, marks that tutorial as seen and shows the matching panel with
 * its two labels. TutoClick releases movement and hides the panels, and the keys TutoCount1 to
 * TutoCount5 record which tutorials were triggered.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

[Serializable]
public class TutorialFlag : MonoBehaviour
{
  public GameObject Tuto;
  public GameObject Tuto1;
  public GameObject Tuto2;
  public GameObject Tuto3;
  public GameObject Tuto4;
  public GameObject Tuto5;
  
  public UILabel LeftLabel;
  public UILabel RightLabel;
  
  public UISprite WhiteBoard;
  
  /// <summary>
  /// Indexes 0 to 6 hold the control words used for the left and right labels. The English defaults
  /// are overwritten when the language is Japanese.
  /// </summary>
  private string[] labelarr = new string[7];
  public virtual IEnumerator Start()
  {
	labelarr[0] = "long press";
	   labelarr[1] = "Tap";
	   labelarr[2] = "Dash";
	   labelarr[3] = "Jump";
	   labelarr[4] = "Grasp&Throw";
	   labelarr[5] = "Before";
	   labelarr[6] = "Push";
	   
      if (((object) Application.systemLanguage).ToString()== "Japanese")
	  {
	     WhiteBoard.spriteName="tutorial_ja";
		 labelarr[0] = "長押し";
		 labelarr[1] = "タップ";
		 labelarr[2] = "ダッシュ";
		 labelarr[3] = "ジャンプ";
		 labelarr[4] = "つかむ&なげる";
		 labelarr[5] = "もとどおり";
		 labelarr[6] = "おす";
	  }
	  else
	  {
		  
		 WhiteBoard.spriteName="tutorial_eu";
	  }
        // A stored 0, which is also the default for a missing key, means panel one has not been
        // shown yet. The key is set to 1 only after the 3.5 s wait, so later starts skip the
        // panel.
        if (PlayerPrefs.GetInt( "TutoCount1" ) == 0) 
        {
	      yield return new WaitForSeconds(3.5f);
	      St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
	      Tuto.SetActiveRecursively(true);
		  Tuto1.SetActiveRecursively(true);
		  Tuto2.SetActiveRecursively(false);
		  Tuto3.SetActiveRecursively(false);
		  Tuto4.SetActiveRecursively(false);
		  Tuto5.SetActiveRecursively(false);
		  
		  LeftLabel.text = labelarr[0];
		  RightLabel.text = labelarr[2];
		  PlayerPrefs.SetInt("TutoCount1",1);
		  
        }
  }

  public virtual IEnumerator TutoTriger( string str )
  {
		    yield return new WaitForSeconds(0.1f);
		    St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
		    // The name must parse as an integer, so "3" writes TutoCount3. TutorialFlag2.Start
		    // reads that same key to disable its trigger.
		    PlayerPrefs.SetInt("TutoCount" + int.Parse(str), 1);
	
	// Each branch shows Tuto with one panel and hides the other four. Any other name, such as "1",
	// still stops movement and saves its key but changes no panel.
	if(str == "2")
	{
		      Tuto.SetActiveRecursively(true);
			  Tuto2.SetActiveRecursively(true);
			  Tuto3.SetActiveRecursively(false);
			  Tuto4.SetActiveRecursively(false);
			  Tuto5.SetActiveRecursively(false);
			  Tuto1.SetActiveRecursively(false);
		      LeftLabel.text = labelarr[1];
			  RightLabel.text = labelarr[3];
	}
	else if(str == "3")
	{
		      Tuto.SetActiveRecursively(true);
			  Tuto3.SetActiveRecursively(true);
			  Tuto1.SetActiveRecursively(false);
			  Tuto2.SetActiveRecursively(false);
			  Tuto4.SetActiveRecursively(false);
			  Tuto5.SetActiveRecursively(false);
		      LeftLabel.text = labelarr[0];
			  RightLabel.text = labelarr[6];
	}
	else if(str == "4")
	{
		      Tuto.SetActiveRecursively(true);
			  Tuto4.SetActiveRecursively(true);
			  Tuto1.SetActiveRecursively(false);
			  Tuto2.SetActiveRecursively(false);
			  Tuto3.SetActiveRecursively(false);
			  Tuto5.SetActiveRecursively(false);
			  LeftLabel.text = labelarr[1];
			  RightLabel.text = labelarr[5];
	}
	else if(str == "5")
	{
		      Tuto.SetActiveRecursively(true);
			  Tuto5.SetActiveRecursively(true);
			  Tuto1.SetActiveRecursively(false);
			  Tuto2.SetActiveRecursively(false);
			  Tuto3.SetActiveRecursively(false);
			  Tuto4.SetActiveRecursively(false);
			  LeftLabel.text = labelarr[1];
			  RightLabel.text = labelarr[4];
	}
  }

  public virtual void TutoClick()
  {
    St.Stobj.SendMessage( "MoveStopKan", false, SendMessageOptions.DontRequireReceiver );
    Tuto.SetActiveRecursively( false );
  }
  
  public virtual void Main()
  {
  }
}
