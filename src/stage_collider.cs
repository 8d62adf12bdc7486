/*
 * A trigger volume that shows objects as they enter and hides them as they leave, by sending
 * visible_on and visible_off according to tag. Five tags get both messages. Objects whose tag is
 * not listed are ignored, as are receivers that lack the method.
 */
using UnityEngine;

public class stage_collider : MonoBehaviour {

	
	public virtual void OnTriggerEnter(Collider other) {
		switch (other.tag) {
		case "stage":
			other.SendMessage("visible_on"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "rigidbody":
			other.SendMessage("visible_on"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "push":
			other.SendMessage("visible_on"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "Enemy":
			other.SendMessage("visible_on"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "rigid_zero":
			other.SendMessage("visible_on"  ,SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	public virtual void OnTriggerExit(Collider other) {
		switch (other.tag) {
		case "stage":
			other.SendMessage("visible_off"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "rigidbody":
			other.SendMessage("visible_off"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "push":
			other.SendMessage("visible_off"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "Enemy":
			other.SendMessage("visible_off"  ,SendMessageOptions.DontRequireReceiver);
			break;
		case "rigid_zero":
			other.SendMessage("visible_off"  ,SendMessageOptions.DontRequireReceiver);
			break;
		// "damage" is handled only on exit, so such objects are hidden when they leave but are
		// never sent visible_on from here.
		case "damage":
			other.SendMessage("visible_off"  ,SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
}
