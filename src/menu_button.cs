/*
 * Click handler that sends menu_button2 to the shared St object.
 */
using UnityEngine;

[System.Serializable]
public class menu_button : MonoBehaviour
{
	public menu_button () {}
	public void OnClick ()
	{
		St.Stobj.SendMessage("menu_button2", SendMessageOptions.DontRequireReceiver);
	}
}
