/*
 * Runs a boss fight once the player enters this trigger. After a delay it opens three holes, one
 * SandFall sound each, then shows the first of three boss objects in each of three rows.
 * BossHitKan runs once per hit; it brings out the next piece of that row after 2 s and closes the
 * row's hole after its third piece. The ninth hit plays the death and goal sequence, fades out,
 * records progress in PlayerPrefs and asks for the menu to load.
 */
using UnityEngine;
using System.Collections;

public class St_BossFlag1 : MonoBehaviour {	
	public GameObject BossObj0_1,BossObj0_2,BossObj0_3;
	public GameObject BossObj1_1,BossObj1_2,BossObj1_3;
	public GameObject BossObj2_1,BossObj2_2,BossObj2_3;

	public AudioClip BossDead;
	public AudioClip SandFall;
	public AudioClip BossGoal;
	
	public GameObject BossDeadEff;
	public GameObject radi;
	
	public GameObject sphereExp1;
	
	public GameObject FadeOut;
	
	public GameObject ana0,ana1,ana2;

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player"){
			// The collider is disabled first so that a second entry cannot start the sequence
			// again.
			collider.enabled = false;
			StartCoroutine(FlagStart());
		} 
	}

	public IEnumerator FlagStart () {
		yield return new WaitForSeconds (2.0f);
		
		audio.PlayOneShot(SandFall);
		ana0.SetActiveRecursively(true);
		
		yield return new WaitForSeconds (0.3f);
		audio.PlayOneShot(SandFall);
		ana1.SetActiveRecursively(true);
		
		yield return new WaitForSeconds (0.3f);
		audio.PlayOneShot(SandFall);
		ana2.SetActiveRecursively(true);
		
		yield return new WaitForSeconds (2.0f);
		
		BossObj0_1.SetActiveRecursively(true);
		BossObj1_1.SetActiveRecursively(true);
		BossObj2_1.SetActiveRecursively(true);

	}
	
	private int BossCount=0;
	
	public IEnumerator BossHitKan(GameObject obj){
		
		string objStr = null;
		objStr = obj.name;
		BossCount +=1;
		
		// Hits one to eight spawn an explosion and destroy the hit object's parent; the ninth is
		// handled in the block below.
		if(BossCount <= 8){
		Instantiate(sphereExp1,obj.transform.position,transform.rotation);
		Destroy(obj.transform.parent.gameObject);
		}
		
		if(objStr =="Boss0_1"){
		yield return new WaitForSeconds (2);
		BossObj0_2.SetActiveRecursively(true);		
		}else if(objStr == "Boss0_2"){
		yield return new WaitForSeconds (2);
		BossObj0_3.SetActiveRecursively(true);
		}else if(objStr == "Boss0_3"){
		ana0.SetActiveRecursively(false);
		}
		
		if(objStr =="Boss1_1"){
		yield return new WaitForSeconds (2);
		BossObj1_2.SetActiveRecursively(true);		
		}else if(objStr == "Boss1_2"){
		yield return new WaitForSeconds (2);
		BossObj1_3.SetActiveRecursively(true);
		}else if(objStr == "Boss1_3"){
		ana1.SetActiveRecursively(false);
		}
		
		if(objStr =="Boss2_1"){
		yield return new WaitForSeconds (2);
		BossObj2_2.SetActiveRecursively(true);		
		}else if(objStr == "Boss2_2"){
		yield return new WaitForSeconds (2);
		BossObj2_3.SetActiveRecursively(true);
		}else if(objStr == "Boss2_3"){
		ana2.SetActiveRecursively(false);
		}
		
		if(BossCount >=9){
		BossDeadEff.transform.position = obj.transform.position;
		Instantiate(radi,obj.transform.position,transform.rotation);
		BossDeadEff.SetActiveRecursively(true);
		audio.PlayOneShot(BossDead);
		Destroy(obj.transform.parent.gameObject);
		St.Stobj.SendMessage("BossDead1",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds (3);
		audio.PlayOneShot(BossGoal);
		
		yield return new WaitForSeconds (5);
		FadeOut.SetActiveRecursively(true);		
		yield return new WaitForSeconds (1.5f);
		// Progress and menu loading are skipped if St.gameovera became true during the waits.
		if(St.gameovera == false){
		
		St._player.SetActiveRecursively(false);
		// The level name must parse as an integer. CompNo rises by only one, and only while it is
		// below this level's number, e.g. CompNo 2 on level 5 becomes 3.
		var Ap_int = int.Parse(Application.loadedLevelName);
			
			if(PlayerPrefs.GetInt("CompNo") < Ap_int){
			PlayerPrefs.SetInt ("CompNo",PlayerPrefs.GetInt("CompNo") + 1);
			}
		SendMessage("loading_start","menu",SendMessageOptions.DontRequireReceiver);
		}				
		}
	}
	
	void Main () {		
	}
}
