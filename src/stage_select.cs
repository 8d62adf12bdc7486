/*
 * When clicked, sends scroll_nguiOn to the menu_ngui object, the reverse of scroll_nguiOff.
 */
using UnityEngine;

public class stage_select : MonoBehaviour {
	public virtual void  OnClick (){
		menu_ngui.Stobj.SendMessage( "scroll_nguiOn"  ,SendMessageOptions.DontRequireReceiver);
	}
}
