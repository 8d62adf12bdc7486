/*
 * Click handler that asks the menu object to load the stage named CompNo + 1.
 */
using UnityEngine;

[System.Serializable]
public class next_button : MonoBehaviour
{
	public next_button () {}
	public void OnClick ()
	{
		menu_ngui.Stobj.SendMessage("stage_select0", ((PlayerPrefs.GetInt("CompNo") + 1)).ToString(), SendMessageOptions.DontRequireReceiver);
	}
}
