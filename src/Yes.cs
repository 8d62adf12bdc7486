/*
 * On click, sends BuyYesKan to menu_ngui.Stobj. GoldFound and NoGoldFound turn the collider on or
 * off and set the background alpha to 1 or 0.25.
 */
using UnityEngine;

[System.Serializable]
public class Yes: MonoBehaviour {
	
	public UIWidget YesBackGround;
	
	private Color c;
	
	public void OnClick (){
		
		menu_ngui.Stobj.SendMessage("BuyYesKan",SendMessageOptions.DontRequireReceiver);	//情報発信
		
	}
	
	public void GoldFound (){//お金が足りる場合OK

		collider.enabled=true;
		
		c = YesBackGround.color;
		
		c.a = 1;
		
		YesBackGround.color = c;

	}
	
	public void NoGoldFound (){//お金が足りない場合NG
		
		collider.enabled=false;
		
		c = YesBackGround.color;
		
		c.a =0.25f;
		
		YesBackGround.color = c;
	}

	
}
