/*
 * Boss-hit trigger. When an enemy_muteki collider enters, it hides obj, requests a dust effect at
 * this position, shakes the camera and plays the attack sound. It then disables its own collider,
 * so it fires only once until zero_posi.
 */
using UnityEngine;
using System;

[Serializable]
public class monster_trigger : MonoBehaviour
{
	public GameObject obj;
	public AudioClip BossAttack;
	public monster_trigger () {}
	public void OnTriggerEnter (UnityEngine.Collider other)
	{
		if ("enemy_muteki" == other.tag)
		{
			this.obj.SetActiveRecursively(false);
			St.Stobj.SendMessage("CloudDustKan2", this.transform.position, SendMessageOptions.DontRequireReceiver);
			St._kamera.SendMessage("wigglee", SendMessageOptions.DontRequireReceiver);
			St.Stobj.SendMessage("OneShotBgm", this.BossAttack, SendMessageOptions.DontRequireReceiver);
			this.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Re-arms the trigger and shows obj again.
	/// </summary>
	public void zero_posi ()
	{
		this.collider.enabled = true;
		this.obj.SetActiveRecursively(true);
	}
}
