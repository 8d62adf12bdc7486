/*
 * Hides obj until something collides with this object. The collision plays the animation, disables
 * the collider so it happens only once, destroys the other object, and 1 s later shows obj and
 * sends FlowerBgm to OneShotBgm.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class uekibachi : MonoBehaviour
{
	public GameObject obj;
	public AudioClip FlowerBgm;
	private bool KindInBoo;
	public void OnEnable ()
	{
		// KindInBoo keeps obj visible if this object is enabled again after the collision.
		if (!KindInBoo) {
			obj.SetActiveRecursively (false);
		
		}
	}

	public IEnumerator OnCollisionEnter (Collision collision)
    {	
		animation.Play ();
		collider.enabled = false;
		KindInBoo = true;
		UnityEngine.Object.Destroy(collision.gameObject);
		
		yield return new WaitForSeconds(1);

		obj.SetActiveRecursively(true);
		St.Stobj.SendMessage ("OneShotBgm", FlowerBgm, (SendMessageOptions)1);
	}
}
