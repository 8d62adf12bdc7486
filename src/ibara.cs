/*
 * Trigger hazard that sends damage to the shared player when an object named Player enters.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ibara : MonoBehaviour
{
	public ibara () {}
	public System.Collections.IEnumerator OnTriggerEnter (UnityEngine.Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			St._player.SendMessage("damage", SendMessageOptions.DontRequireReceiver);
			// Turning its own collider off for two seconds stops the same overlap from sending
			// damage again right away.
			this.collider.enabled = false;
			yield return new WaitForSeconds(2f);
			this.collider.enabled = true;
		}
	}
}
