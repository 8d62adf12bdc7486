/*
 * Click handler that sends nextstage_button2 to the shared St object.
 */
using UnityEngine;

[System.Serializable]
public class nextstage_button : MonoBehaviour
{
	public nextstage_button () {}
	public void OnClick ()
	{
		St.Stobj.SendMessage("nextstage_button2", SendMessageOptions.DontRequireReceiver);
	}
}
