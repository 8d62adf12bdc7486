/*
 * When the player enters this trigger, enemy1 and enemy2 are activated along with all their
 * children; entering again re-activates them.
 */
using UnityEngine;

public class special4 : MonoBehaviour {

	public GameObject enemy1;
	public GameObject enemy2;
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "Player"){
			enemy1.SetActiveRecursively(true);
			enemy2.SetActiveRecursively(true);
		}
	}
}
