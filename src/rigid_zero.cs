/*
 * Shows, hides and resets a linked visible object. Start records this object's pose and hides the
 * visible object. zero_posi snaps the visible object back to that pose. visible_off moves this
 * object to wherever the visible object is.
 */
using UnityEngine;

public class rigid_zero : MonoBehaviour {
	public GameObject visible;

	private Vector3 vec;
	private Vector3 vec_r;

	public virtual void Start () {
		vec = transform.position;
		vec_r = transform.eulerAngles;
		off ();
	}	

	public virtual void visible_on () {on ();}
	public virtual void  rigid_off (){off ();}
		
	public virtual void  on (){visible.gameObject.SetActiveRecursively(true);}
	public virtual void  off (){visible.gameObject.SetActiveRecursively(false);}

	public virtual void zero_posi () {
		visible.transform.position = vec;
		visible.transform.eulerAngles =vec_r;
	}	
	
	public virtual void visible_off () { transform.position = visible.transform.position; }
}
