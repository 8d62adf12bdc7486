/*
 * Click handler that sends pause_off2 to the shared St object.
 */
using UnityEngine;

[System.Serializable]
public class reopen : MonoBehaviour
{
	public reopen () {}
	public void OnClick ()
	{
		St.Stobj.SendMessage("pause_off2", SendMessageOptions.DontRequireReceiver);
	}
}
