/*
 * An explosion-effect trigger sends enemy_dead, with the effect's position, to each "Enemy"-tagged
 * collider that enters it; it ignores every other tag.
 */
using UnityEngine;

public class rigid_exp_eff : MonoBehaviour {
	public virtual void  OnTriggerEnter (Collider other){
		switch (other.tag) {
		case "Enemy":
			other.gameObject.SendMessage( "enemy_dead", transform.position ,SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
}
