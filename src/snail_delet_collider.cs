/*
 * Destroys any object tagged "rigidbody" that enters this trigger.
 */
using UnityEngine;

public class snail_delet_collider : MonoBehaviour {

	public virtual void OnTriggerEnter(Collider other) {
		if ("rigidbody" == other.gameObject.tag) {
			Destroy(other.gameObject);
		}
	}
}
