/*
 * Hides stage buttons the player has not yet unlocked, and picks a Japanese or default number
 * sprite for the buttons that stay.
 */
using UnityEngine;

public class stage_del : MonoBehaviour {
	public UILabel label;
	public UISprite splite;
	public bool Boss;

	public virtual void Start () {
		// The object's name is its stage number. With CompNo at 3, the buttons named "1" to "4"
		// stay and "5" is destroyed. A save with no CompNo reads as 0, so only "1" stays.
		// int.Parse throws if the name is not a number.
		if(PlayerPrefs.GetInt("CompNo")+1 < int.Parse(this.transform.name)){
			Destroy(this.gameObject);
		}else{
			if(Application.systemLanguage.ToString() == "Japanese"){
				splite.spriteName = "StageNo_ja";
			}else{
				splite.spriteName = "StageNo";
			}
		}
	}
}
