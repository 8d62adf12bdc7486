/*
 * Click handler that sends pause_on2 to the shared St object.
 */
using UnityEngine;

[System.Serializable]
public class pause : MonoBehaviour
{
	public pause () {}
	public void OnClick ()
	{
		St.Stobj.SendMessage("pause_on2", SendMessageOptions.DontRequireReceiver);
	}
}
