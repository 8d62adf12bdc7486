/*
 * When a "damage"-tagged object enters, this calls Boss2.enemy_dead and then switches this
 * collider off for 2 seconds. No further hits register during that time. Because the handler
 * returns IEnumerator, Unity runs it as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class snail_dead_collider : MonoBehaviour {

	public Boss2 Boss2;
	
	public virtual IEnumerator OnTriggerEnter(Collider other) {
		if ("damage" == other.gameObject.tag) {
			Boss2.enemy_dead();
			this.GetComponent<Collider>().enabled = false;
			yield return new WaitForSeconds(2);
			this.GetComponent<Collider>().enabled = true;
		}
	}
}
