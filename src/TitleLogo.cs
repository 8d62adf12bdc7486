/*
 * Picks the title logo sprite by system language: Japanese, Korean and Chinese get their own
 * sprite name, and any other language gets the _eu one.
 */
using UnityEngine;

[System.Serializable]
public class TitleLogo : MonoBehaviour {
	
	public UISprite Sprite;
	
	public void  Start (){
		//ロゴ言語表示
		
		if(Application.systemLanguage.ToString()=="Japanese") Sprite.spriteName="LogoImg_jp";
		
		else if(Application.systemLanguage.ToString()=="Korean") Sprite.spriteName="LogoImg_ko";
		
		else if(Application.systemLanguage.ToString()=="Chinese") Sprite.spriteName="LogoImg_ch";
		
		else Sprite.spriteName="LogoImg_eu";
	
	}
}
