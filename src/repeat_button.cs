/*
 * Click handler that sends repeat_button2 to the shared St object.
 */
using UnityEngine;

[System.Serializable]
public class repeat_button : MonoBehaviour
{
	public repeat_button () {}
	public void OnClick ()
	{
		St.Stobj.SendMessage("repeat_button2", SendMessageOptions.DontRequireReceiver);
	}
}
