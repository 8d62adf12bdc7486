/*
 * Keeps a block hidden and kinematic until it is shown, floats a catch icon above it once it has
 * rested, and plays an explosion when it lands hard. Start clones the icon prefab and records the
 * spawn pose that zero_posi later restores. visible_on and visible_off, which stage_collider sends
 * as the block enters or leaves its trigger, switch rendering, physics and the icon together. A
 * hard landing latches exp_boo, retags the block "push" and starts the "rigid_exp" animation.
 * animation_exit spawns the effect, hides the block and sets the tag back to "rigidbody".
 */
using UnityEngine;

public class rigid_exp : MonoBehaviour {
	public GameObject catch_icon; 
	public GameObject exp_eff; 
	public AudioClip rigidExpBgm01;
	public AudioClip rigidExpBgm02;
	
	private Vector3 vec;
	private Vector3 vec_r;
	private bool exp_boo;
	private float time_cach;


	public virtual void Start () {
		// Overwrites the prefab reference with the scene copy, so every later call moves and
		// toggles the clone.
		catch_icon =  (GameObject)(Instantiate( catch_icon, transform.position, catch_icon.transform.rotation)); 
		vec = transform.position;
		vec_r = transform.eulerAngles;
		rigidbody.isKinematic = true;
		renderer.enabled = false;
		catch_icon.SetActiveRecursively(false);	
	}

	
	public virtual void Update () {
		// The icon is hidden at the start of every frame and comes back only through the else
		// branch below, once time_cach reaches 1.5.
		catch_icon.SetActiveRecursively(false);	

		catch_icon.transform.position= (this.transform.position);
		Vector3 iconPos = catch_icon.transform.position;
		iconPos.y = iconPos.y+0.65f;
		catch_icon.transform.position = iconPos;
		iconPos = catch_icon.transform.position;
		// Adds a bob of amplitude 0.07 and period of about 2.09 s (2π/3) to the 0.65 offset, so
		// the icon swings between 0.58 and 0.72 above the block.
		iconPos.y = iconPos.y+Mathf.Sin(Time.time*3)*0.07f;
		catch_icon.transform.position = iconPos;

		// A thrown, moving, exploding (tag "push") or hidden block never shows the icon and restarts
		// the timer.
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
	/// <summary>
	/// Undoes an explosion as well as a move: it clears the exp_boo latch, makes the colour opaque
	/// white, and sets the tag back to "rigidbody".
	/// </summary>
	public virtual void zero_posi () {
		animation.Stop();
		exp_boo = false;
		renderer.material.color = new Color(1, 1, 1, 1);
		renderer.enabled = true;
		catch_icon.SetActiveRecursively(true);	
		this.gameObject.tag = "rigidbody";
		transform.position = vec;
		transform.eulerAngles =vec_r;
		// A hidden block is kinematic and is only teleported, so its speed is cleared only when
		// physics is running.
		if( !rigidbody.isKinematic){
			rigidbody.velocity = new Vector3(0,0,0);
			rigidbody.angularVelocity = new Vector3(0,0,0);
		}
	}	

	public virtual void visible_off () {
		rigidbody.isKinematic=true;
		renderer.enabled=false;
		catch_icon.SetActiveRecursively(false);	
	}

	public virtual void visible_on () {
		transform.eulerAngles = transform.eulerAngles;
		renderer.enabled=true;
		catch_icon.SetActiveRecursively(true);	
		rigidbody.isKinematic=false;
		rigidbody.velocity = new Vector3(0,0,0);
		rigidbody.angularVelocity = new Vector3(0,0,0);
	}		
	
	public virtual void OnCollisionEnter ( Collision hit ) { 
		if( !exp_boo){
			// Only the first landing with a vertical relative speed of 2 or more counts, because
			// exp_boo stays set until zero_posi clears it.
			if( Mathf.Abs(hit.relativeVelocity.y) >= 2){
				exp_boo = true;
				animation.Play ("rigid_exp");
				this.gameObject.tag = "push";
				St.Stobj.SendMessage( "RigidFall_BGM1", gameObject.name ,SendMessageOptions.DontRequireReceiver);
				this.GetComponent<AudioSource>().clip = rigidExpBgm01;
				this.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public virtual void animation_exit () {
		Instantiate( exp_eff, new Vector3(transform.position.x, transform.position.y+0.2f, transform.position.z), transform.rotation); 

		this.gameObject.tag = "rigidbody";
		Vector3 pos = transform.position;
		// The hidden block is moved one unit back on z from where it exploded.
		pos.z = pos.z+(-1);
		transform.position = pos;
		renderer.enabled = false;
		catch_icon.SetActiveRecursively(false);	

		this.GetComponent<AudioSource>().clip = rigidExpBgm02;
		this.GetComponent<AudioSource>().Play();
	}
}
