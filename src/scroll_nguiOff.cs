/*
 * When clicked, sends scroll_nguiOff to the menu_ngui object; if no receiver has that method,
 * nothing happens.
 */
using UnityEngine;

public class scroll_nguiOff : MonoBehaviour {
	public virtual void  OnClick (){
		menu_ngui.Stobj.SendMessage( "scroll_nguiOff"  ,SendMessageOptions.DontRequireReceiver);
	}
}
