/*
 * The first "enemy_damage" or "damage" collider to enter switches this trigger off for good and
 * plays its animation once.
 */
using UnityEngine;

public class stage3_3 : MonoBehaviour {
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "enemy_damage" || other.tag == "damage"){   
			this.GetComponent<Collider>().enabled = false;
			this.GetComponent<Animation>().Play();
		}
	}
}
