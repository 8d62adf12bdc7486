/*
 * Runs a scripted boss stage. A Player-tagged entry disables this trigger, so it fires once, and
 * starts FlagStart. FlagStart stops movement through St.Stobj, blasts four blocks with explosion
 * and dust messages, turns the camera, wakes the boss and the music, and then removes info.
 * BossHitKan runs per hit and counts hit_count down. At zero it plays the death sequence, saves
 * progress and requests the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class St_BossFlag3 : MonoBehaviour
{
  public CameraMoveTurn CameraMoveTurn;
  public GameObject blockbreak1;
  public GameObject blockbreak2;
  public GameObject blockbreak3;
  public GameObject blockbreak4;
  public GameObject info;
  public int hit_count = 5;
  public AudioClip BossDead;
  public AudioClip BossGoal;
  public GameObject BossDeadEff;
  public GameObject BossDeadEf2;
  public GameObject BossHit;
  public GameObject FadeOut;
  public GameObject BossObj;
  public BGM BGM;
  public GameObject maincamera;
  private int BossCount = 0;
  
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
	// Timeline from the trigger: the stop message comes at 0.1 s, blocks 1 and 2 break 2 s later,
	// and blocks 3 and 4 follow in 0.5 s steps. The boss and music start 2 s after that, and info
	// is removed 7 s later, about 12.1 s in all.
	yield return new WaitForSeconds(0.1f);
	St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);
	yield return new WaitForSeconds(2.0f);
	
    St.Stobj.SendMessage("ExpKan",SendMessageOptions.DontRequireReceiver);
	// Each block's position is read for the dust message before that block is destroyed.
	St.Stobj.SendMessage("CloudDustKan",blockbreak1.transform.position,SendMessageOptions.DontRequireReceiver);
	Destroy(blockbreak1);
	St.Stobj.SendMessage("CloudDustKan",blockbreak2.transform.position,SendMessageOptions.DontRequireReceiver);
	Destroy(blockbreak2);
	yield return new WaitForSeconds(0.5f);
    St.Stobj.SendMessage("ExpKan",SendMessageOptions.DontRequireReceiver);
	St.Stobj.SendMessage("CloudDustKan",blockbreak3.transform.position,SendMessageOptions.DontRequireReceiver);
	Destroy(blockbreak3);
	yield return new WaitForSeconds(0.5f);
    St.Stobj.SendMessage("ExpKan",SendMessageOptions.DontRequireReceiver);
	St.Stobj.SendMessage("CloudDustKan",blockbreak4.transform.position,SendMessageOptions.DontRequireReceiver);
	Destroy(blockbreak4);
	yield return new WaitForSeconds((float)2);
	// anStart runs as its own coroutine, so the boss and the BGM are switched on in the same frame
	// without waiting for the camera turn to finish.
	StartCoroutine(CameraMoveTurn.anStart());
	BossObj.SetActiveRecursively(true);
	BGM.enabled = true;
    yield return new WaitForSeconds((float)7);
	Destroy(info);
  }
  
  public virtual IEnumerator BossHitKan( GameObject obj )
  {
    string str = null;
    str = ((UnityEngine.Object) obj).name;
    BossCount++;
    hit_count--;
    // The countdown works as in St_BossFlag2: the fifth of five hits reaches zero, and earlier
    // hits only spawn BossHit at the hit object.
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
