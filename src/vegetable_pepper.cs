/*
 * Pickup that fires on colliders tagged Player or rigidbody. It reports its own name through
 * pepper_get, sends vegetable_eff at its position and destroys itself, and it ignores every other
 * tag.
 */
using System;
using UnityEngine;

[Serializable]
public class vegetable_pepper : MonoBehaviour
{
	public void OnTriggerEnter (Collider other)
	{
		string	OtherString = other.gameObject.tag;
		if (OtherString == "Player") {
			St.Stobj.SendMessage ("pepper_get", transform.name, (SendMessageOptions)1);
			St.Stobj.SendMessage ("vegetable_eff", transform.position, (SendMessageOptions)1);
			UnityEngine.Object.Destroy (gameObject);
		} else if (OtherString == "rigidbody") {
			St.Stobj.SendMessage ("pepper_get", transform.name, (SendMessageOptions)1);
			St.Stobj.SendMessage ("vegetable_eff", transform.position, (SendMessageOptions)1);
			UnityEngine.Object.Destroy (gameObject);
		}
	}
}
