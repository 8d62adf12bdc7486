/*
 * When an object named exactly "attack_coli" enters this trigger, it sends BossSnailHit to the
 * player object.
 */
using UnityEngine;

public class snail_collider : MonoBehaviour {

	public virtual void OnTriggerEnter(Collider other) {
		if ("attack_coli" == other.gameObject.name) {
			St._player.SendMessage("BossSnailHit" ,SendMessageOptions.DontRequireReceiver);
		}
	}
}
