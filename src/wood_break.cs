/*
 * A trigger from a damage-tagged object plays wood_break and disables the collider so it fires
 * once, and anime_exit sends wigglee to the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class wood_break : MonoBehaviour
{
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "damage") {
			animation.Play ("wood_break");
			collider.enabled = false;
		}
	}
	
	public void anime_exit ()
	{
		St._kamera.SendMessage ("wigglee", (SendMessageOptions)1);
	}
}
