/*
 * Starts a boss fight when a Player-tagged object enters this trigger. BossHitKan then runs once
 * per hit as a coroutine and counts hit_count down. The hit that reaches zero plays the death
 * effects and waits 9.5 s through the goal jingle and the fade. It then saves progress and
 * requests the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class St_BossFlag2 : MonoBehaviour
{
  public int hit_count = 5;
  public AudioClip BossDead;
  public AudioClip BossGoal;
  public GameObject BossDeadEff;
  public GameObject BossDeadEf2;
  public GameObject BossHit;
  public GameObject FadeOut;
  public GameObject BossObj;
  private int BossCount = 0;
  
  public virtual void OnTriggerEnter( Collider other )
  {
    if ( Convert.ToBoolean( RuntimeServices.EqualityOperator( ((Component) other).tag, "Player" ) ) )
    {
      ((Component) this).collider.enabled = false;
      FlagStart();
    }
  }
  
  public virtual void FlagStart()
  {	
       BossObj.SetActiveRecursively(true);
  }
  
  public virtual IEnumerator BossHitKan( GameObject obj )
  {
    string str = null;
    str = ((UnityEngine.Object) obj).name;
    BossCount++;
    hit_count--;
    // The fight ends only when hit_count is exactly zero, so with the default of 5 it is the fifth
    // hit. Any hit before that only spawns BossHit.
    if ( this.hit_count == 0 )
    {
		Instantiate(BossDeadEf2,obj.transform.position,this.transform.rotation);
		Instantiate(BossDeadEff,obj.transform.position,this.transform.rotation);
		this.audio.PlayOneShot(BossDead);
		Destroy(obj.transform.parent.gameObject);
		St.Stobj.SendMessage("BossDead1",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(3.0f);
		this.audio.PlayOneShot(BossGoal);
		yield return new WaitForSeconds(5.0f);
		FadeOut.SetActiveRecursively(true);
		yield return new WaitForSeconds(1.5f);
		if(!St.gameovera)
		{
			St._player.SetActiveRecursively(false);
			int Ap_int = Int32.Parse(Application.loadedLevelName);
				// CompNo rises by one per clear, and only while it is below the scene number. That
				// number must be a plain integer such as "7" for Int32.Parse: a CompNo of 6
				// becomes 7, and a CompNo of 7 stays.
				if(PlayerPrefs.GetInt("CompNo")<Ap_int)PlayerPrefs.SetInt("CompNo",PlayerPrefs.GetInt("CompNo")+1);
			SendMessage("loading_start","menu",SendMessageOptions.DontRequireReceiver);
	    }
    }
	else
	{
		Instantiate(BossHit,obj.transform.position,this.transform.rotation);
		
	};
  }
  
  
  public virtual void Main()
  {
  }
}
