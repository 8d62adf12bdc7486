/*
 * A pushable block that starts hidden and kinematic until stage_collider sends visible_on. Update
 * floats a cloned catch icon 0.6 above the block and shows it after 1.5 s at rest. zero_posi
 * returns the block to the pose recorded at Start. When EnemyHit is set, a collision kills an
 * "Enemy" it hits, and hard vertical landings report RigidFall_BGM1.
 */
using UnityEngine;

public class rigidbody : MonoBehaviour {
	public bool EnemyHit; 
	public GameObject catch_icon; 

	private Vector3 vec;
	private Vector3 vec_r;
	private float time_cach;

	public virtual void Start () {
		catch_icon =  (GameObject)(Instantiate( catch_icon, transform.position, catch_icon.transform.rotation)); 
		vec = transform.position;
		vec_r = transform.eulerAngles;
		rigidbody.isKinematic = true;
		renderer.enabled = false;
	}
	
	public virtual void Update () {
		catch_icon.SetActiveRecursively(false);	

		catch_icon.transform.position= (this.transform.position);
		Vector3 iconPos = catch_icon.transform.position;
		iconPos.y = iconPos.y+0.6f;
		catch_icon.transform.position = iconPos;
		iconPos = catch_icon.transform.position;
		iconPos.y = iconPos.y+Mathf.Sin(Time.time*3)*0.07f;
		catch_icon.transform.position = iconPos;

		// Any speed over 0.3, any tag other than "rigidbody" or a hidden block hides the icon and
		// restarts the 1.5-second timer.
		if(Mathf.Abs(rigidbody.velocity.x) > 0.3f || Mathf.Abs(rigidbody.velocity.y) > 0.3f || this.gameObject.tag != "rigidbody" || !renderer.enabled){
			catch_icon.SetActiveRecursively(false);	
			time_cach = 0;
		}else{
			time_cach = time_cach+Time.deltaTime;
			if(time_cach >= 1.5f){
				catch_icon.SetActiveRecursively(true);
			}
		}
	}
	public virtual void zero_posi () {
		transform.position = vec;
		transform.eulerAngles =vec_r;
		// The velocity reset runs only on a non-kinematic body; a hidden, kinematic block is just
		// moved.
		if( !rigidbody.isKinematic){
			rigidbody.velocity = new Vector3(0,0,0);
			rigidbody.angularVelocity = new Vector3(0,0,0);
		}
	}	

	public virtual void visible_off () {
		rigidbody.isKinematic=true;
		renderer.enabled=false;
	}

	public virtual void visible_on () {
		transform.eulerAngles = transform.eulerAngles;
		renderer.enabled=true;
		rigidbody.isKinematic=false;
		rigidbody.velocity = new Vector3(0,0,0);
		rigidbody.angularVelocity = new Vector3(0,0,0);
	}

	public virtual void OnCollisionEnter ( Collision hit ) { 
		if(EnemyHit){
			if(hit.collider.tag == "Enemy"){
				// Either axis is enough: a relative velocity of (0.3, -0.5) passes, because |−0.5|
				// ≥ 0.4.
				if(Mathf.Abs(hit.relativeVelocity.x) >= 0.4f || Mathf.Abs(hit.relativeVelocity.y) >= 0.4f ){
									St.Stobj.SendMessage("Jump_hit" ,SendMessageOptions.DontRequireReceiver);
					hit.gameObject.SendMessage( "enemy_dead" ,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		// This check runs whether or not EnemyHit is set, so any landing with a vertical relative
		// speed of 3 or more reports the fall.
		if( Mathf.Abs(hit.relativeVelocity.y) >= 3){
			St.Stobj.SendMessage( "RigidFall_BGM1", gameObject.name ,SendMessageOptions.DontRequireReceiver);
		}
	}
}
