/*
 * Click handler that sends new_info_download to the assigned new_info object.
 */
using UnityEngine;
using System;

[Serializable]
public class new_download : MonoBehaviour
{
	public GameObject new_info;
	public new_download () {}
	public void OnClick ()
	{
		this.new_info.SendMessage("new_info_download", SendMessageOptions.DontRequireReceiver);
	}
}
