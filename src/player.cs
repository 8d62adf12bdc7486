/*
 * Drives the player object. Start reads the chosen character from PlayerPrefs to set a one-time
 * revive or a coin multiplier, then begins a coroutine chain that spawns the current Bullet prefab
 * every interval. OnTriggerEnter handles three kinds of contact: enemies (revive or die), coins
 * (add gold scaled by GoldRate) and items (switch on SuperShot, Protect or Magnet). St.Stobj
 * receives the sound, effect and score messages. TimeStopKan ends item effects, and BulletSetKan
 * supplies the prefab that attack spawns; Bullet stays unset until then.
 */
using UnityEngine;
using System.Collections;

public class player : MonoBehaviour  {
	public GameObject SuperShot;
	public GameObject Magnet;
	bool ShotBoo = false;
	bool ProBoo = false;
	public GameObject Protect;
	public tenmetu tenmetu;
	public GameObject AudioLoop;
	float GoldRate = 1;
	bool revival = false;
	GameObject Bullet;
	float interval = 0.08f;
	
	void Start () {
		// A missing key counts as character 1. Character 3 gets one revive, character 2 gets 1.2x
		// gold, and every other number takes the defaults.
		int characterNo=PlayerPrefs.GetInt("CharacterNo",1);
			switch(characterNo){
			case 3:
				revival=true;
			break;
			case 2:	
				GoldRate=1.2f;
			break;
			default:
					revival=false;
					GoldRate=1;
			break;
			}	
			
		StartCoroutine(attack());
	}
	
	/// <summary>
	/// The counter starts at 0.02, so the first frame already runs the check. Subtracting instead
	/// of resetting keeps the remainder, e.g. a 0.05 s frame leaves 0.05 - 0.02 = 0.03, which
	/// passes again next frame.
	/// </summary>
	float time_update = 0.02f;
	void Update() {
		time_update += Time.deltaTime;
		
		if (time_update >= 0.02f) {
			time_update -= 0.02f;
			
			// Wakes the body whenever it falls asleep, so it never stays asleep.
			if (rigidbody.IsSleeping()) {
				rigidbody.WakeUp();
			}
		}
	}
	
	
	
	/// <summary>
	/// Each call fires once, then starts a fresh coroutine through repeat, so shots keep coming
	/// every 0.08 s until the object is deactivated.
	/// </summary>
	IEnumerator attack() {
		yield return new WaitForSeconds (interval);
		
		// While the super shot is active, the normal bullet is skipped but the chain keeps
		// running.
		if(!ShotBoo){	//アイテムゲット状態中じゃなければ実行
		Instantiate (Bullet, transform.position, Quaternion.identity);}
		
		repeat();
	}
	
	void repeat() {
		StartCoroutine(attack());
	}
	
	IEnumerator OnTriggerEnter (Collider other) {
		//もしエネミーだったらかつ無敵状態でなければゲームオーバー
	if(other.tag == "Enemy"){	
		if(!this.ProBoo){	
			// The revive is used up only after the 3.5 s wait, so enemy hits during that window
			// start another wait instead of killing the player.
			if(revival){
				tenmetu.enabled=true;
				yield return new WaitForSeconds(3.5f);
				revival=false;
			}else{
			this.SuperShot.SetActiveRecursively(false); //移動のエフェクト類をオフに
			this.AudioLoop.SetActiveRecursively(false);
			this.Magnet.SetActiveRecursively(false);	
			Protect.SetActiveRecursively(false);
			
			// DontRequireReceiver lets each message be dropped without error if no handler exists.
			St.Stobj.SendMessage("Pdead_bgm",SendMessageOptions.DontRequireReceiver);
			St.Stobj.SendMessage("PleyrDeadEffKan",transform.position, SendMessageOptions.DontRequireReceiver);
			St.Stobj.SendMessage("gameover_comp2",SendMessageOptions.DontRequireReceiver);	
			this.gameObject.SetActiveRecursively(false);	
			}	
		}
	}
	//それぞれのパターンにあったポイントを追加して消去
	if(other.name=="Coin1(Clone)"){
		// Coins are told apart by clone name and are worth 1, 5, 10 and 30 times GoldRate, e.g.
		// Coin4 with character 2 adds 30 * 1.2 = 36.
		St.St_GoldInt+=1*GoldRate;
		St.Stobj.SendMessage("CoinGetBgmKan",SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("GoldKan",St.St_GoldInt,SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("CoinGetKan",transform.position,SendMessageOptions.DontRequireReceiver); //コインゲット時エフェクトをだす
		Destroy(other.gameObject);			
	}else if(other.name=="Coin2(Clone)"){
		St.St_GoldInt+=5*GoldRate;
		St.Stobj.SendMessage("CoinGetBgmKan",SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("GoldKan",St.St_GoldInt,SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("CoinGetKan",transform.position,SendMessageOptions.DontRequireReceiver); //コインゲット時エフェクトをだす
		Destroy(other.gameObject);			
	}else if(other.name=="Coin3(Clone)"){
		St.St_GoldInt+=10*GoldRate;
		St.Stobj.SendMessage("CoinGetBgmKan",SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("GoldKan",St.St_GoldInt,SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("CoinGetKan",transform.position,SendMessageOptions.DontRequireReceiver); //コインゲット時エフェクトをだす
		Destroy(other.gameObject);			
	}else if(other.name=="Coin4(Clone)"){
		St.St_GoldInt+=30*GoldRate;
		St.Stobj.SendMessage("CoinGetBgmKan",SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("GoldKan",St.St_GoldInt,SendMessageOptions.DontRequireReceiver); //コインゲット時のアップデートメソ
		St.Stobj.SendMessage("CoinGetKan",transform.position,SendMessageOptions.DontRequireReceiver); //コインゲット時エフェクトをだす
		Destroy(other.gameObject);			
	}else if(other.name=="Item1(Clone)"){
		// Setting ShotBoo stops normal bullets until TimeStopKan receives "1".
		ShotBoo=true;
		AudioLoop.SetActiveRecursively(true);
		SuperShot.SetActiveRecursively(true); 
		St.Stobj.SendMessage("ItemGetKan",SendMessageOptions.DontRequireReceiver);
		SuperShot.SendMessage("TimeResetKan",SendMessageOptions.DontRequireReceiver);
		St.Stobj.SendMessage("FlashAlphaKan",SendMessageOptions.DontRequireReceiver);
		Destroy(other.gameObject);
	}else if(other.name=="Item2(Clone)"){
		// Enemy hits are ignored until TimeStopKan("2") clears this flag.
		ProBoo=true;
		Protect.SetActiveRecursively(true); //プロテクトをだす
		St.Stobj.SendMessage("ItemGetKan",SendMessageOptions.DontRequireReceiver);
		Protect.SendMessage("TimeResetKan",SendMessageOptions.DontRequireReceiver);
		St.Stobj.SendMessage("FlashAlphaKan",SendMessageOptions.DontRequireReceiver);
		Destroy(other.gameObject); 
	} else if(other.name=="Item3(Clone)"){
		// Unlike the other items, the magnet sets no flag in this class.
		Magnet.SetActiveRecursively(true); //マグネットをだす
		St.Stobj.SendMessage("ItemGetKan",SendMessageOptions.DontRequireReceiver);
		Magnet.SendMessage("TimeResetKan",SendMessageOptions.DontRequireReceiver);
		St.Stobj.SendMessage("FlashAlphaKan",SendMessageOptions.DontRequireReceiver);
		Destroy(other.gameObject);
	}
		
	}
	
	//アイテム効果終了 博士からのメッセージを受け取る
	IEnumerator TimeStopKan(string str){
			
		// Case "2" keeps the protection for one more second before clearing it. Other strings do
		// nothing.
		switch(str){
			case "1":
				ShotBoo=false;
				AudioLoop.SetActiveRecursively(false);
			break;
			
			case "2":
				yield return new WaitForSeconds(1f);
				ProBoo=false;
			break;
			
			default:
			break;	
		}
	}
	
	//バレットをセット
   void BulletSetKan(GameObject B){
		// The next shot spawned by attack uses this prefab.
		Bullet=B;
	}
}
