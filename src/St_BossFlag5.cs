/*
 * Runs the final boss stage. Start localises the special-stage notice, a Player-tagged trigger
 * entry runs the intro, and BossHitKan plays the death sequence, shows the ending screens and
 * stores a CompNo of 30. Congratulation then switches to the special-stage screen, and special
 * requests the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class St_BossFlag5 : MonoBehaviour
{
  public UISprite sspecial;
  public UILabel sspecial_txt; 
  public CameraMoveTurn CameraMoveTurn;
  public GameObject congratulation;
  public GameObject TapNext;
  public GameObject BlockCollider;
  public GameObject tue;
  public GameObject specialStage;
  public int hit_count = 5;
  public AudioClip BossDead;
  public AudioClip BossGoal;
  public AudioClip BossAttack;
  public AudioClip ending;
  public GameObject BossDeadEff;
  public GameObject BossDeadEf2;
  public GameObject BossHit;
  public GameObject FadeOut;
  public GameObject BossObj;
  public BGM BGM;
  public GameObject maincamera;
  private int BossCount = 0;
  
  public virtual void Start()
  {
      // Only the exact name Japanese picks the Ja sprite and the Japanese text. Every other
      // language gets the Eu sprite and the English text.
      if (((object) Application.systemLanguage).ToString()== "Japanese")
	  {
		  sspecial.spriteName="SpecialJa";
		  sspecial_txt.text="スペシャルステージが選択できる\nようになりました。\n\n※各ステージの\nベジタブルペーパーを100%\nにすると遊べるようになります。";
	  }
	  else
	  {
		  sspecial.spriteName="SpecialEu";
		  sspecial_txt.text="Special stages\ncan be selected.\n\n*When the vegetable paper\nin each stage is 100%,\nyou can play.";
	  }
  }
  public virtual void OnTriggerEnter( Collider other )
  {
    if ( Convert.ToBoolean( RuntimeServices.EqualityOperator( ((Component) other).tag, "Player" ) ) )
    {
      ((Component) this).collider.enabled = false;
      StartCoroutine(FlagStart());
    }
  }
  
  public virtual IEnumerator FlagStart()
  {	
		// MoveStopKan true is sent four times, at 0.1, 0.2, 0.5 and 3.1 s after the trigger. The
		// boss appears at 3.1 s, the shake and attack sound come at 3.9 s and the camera turn at
		// 5.4 s. The music starts and MoveStopKan false is sent at 7.4 s.
		yield return new WaitForSeconds(0.1f);
		St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.3f);
		St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2.6f);
		St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
		BossObj.SetActiveRecursively(true);
	    yield return new WaitForSeconds(0.8f);
		St._kamera.SendMessage("wigglee",SendMessageOptions.DontRequireReceiver);
		St.Stobj.SendMessage("OneShotBgm",BossAttack,SendMessageOptions.DontRequireReceiver);
	    yield return new WaitForSeconds(1.5f);
		StartCoroutine(CameraMoveTurn.anStart());
	    yield return new WaitForSeconds((float)2);
		BGM.enabled = true;
		St.Stobj.SendMessage("MoveStopKan",false,SendMessageOptions.DontRequireReceiver);
  }
  
  /// <summary>
  /// There is no hit_count check here as in the other boss flags, so the first call runs the full
  /// death sequence.
  /// </summary>
  public virtual IEnumerator BossHitKan( GameObject obj )
  {
		Instantiate(BossDeadEf2,obj.transform.position,this.transform.rotation);
		Instantiate(BossDeadEff,obj.transform.position,this.transform.rotation);
		this.audio.PlayOneShot(BossDead);
		Destroy(obj.transform.parent.gameObject);
		St.Stobj.SendMessage("BossDead1",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(3.0f);
		this.audio.PlayOneShot(BossGoal);
		yield return new WaitForSeconds(8.0f);
		FadeOut.SetActiveRecursively(true);
		yield return new WaitForSeconds(1.5f);
		// When the game is not over, the player is hidden, BlockCollider and tue are shown and the
		// ending plays. Congratulation appears 2.5 s later with TapNext hidden, and TapNext
		// returns 4 s after that.
		if(!St.gameovera)
		{
			St._player.SetActiveRecursively(false);
			BlockCollider.SetActiveRecursively(true);
			tue.SetActiveRecursively(true);
			
			
			St.Stobj.SendMessage("OneShotBgm",ending,SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(2.5f);
			congratulation.SetActiveRecursively(true);
			TapNext.SetActiveRecursively(false);
		
			yield return new WaitForSeconds((float)4);
			TapNext.SetActiveRecursively(true);
			// CompNo is set outright to 30 rather than stepped, and only after 19 s of waits. A
			// game over skips it.
			PlayerPrefs.SetInt("CompNo",30);
	    }
		
  }
  
  public virtual IEnumerator Congratulation()
  {
	yield return new WaitForSeconds(0.1f);
	specialStage.SetActiveRecursively(true);
	TapNext.SetActiveRecursively(false);
	congratulation.SetActiveRecursively(false);
	tue.SetActiveRecursively(false);
  }
  
  public virtual void special()
  {
	  SendMessage("loading_start","menu",SendMessageOptions.DontRequireReceiver);
  }
  
  public virtual void Main()
  {
  }
}
