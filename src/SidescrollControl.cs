/*
 * Moves a side-scrolling player on a CharacterController from touches in the lower-left quarter of
 * the screen. Update runs fixed 0.02-second ticks: it ramps MoveSkin toward plus or minus one,
 * builds a per-second move vector from it plus jump and gravity state, scales that to one tick,
 * moves the character, then turns the body in 20-degree steps to face the input side. Other
 * objects drive it through public methods and coroutines for catching, releasing, damage, death
 * and bounces. It shares flags with the static St class, such as jumpbutton and muteki_boo.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(CharacterController))]
public class SidescrollControl : MonoBehaviour {
		public float forwardSpeed = 4.0f;
		public float backwardSpeed =4.0f;
		public float jumpSpeed = 16f;

		public GameObject player_render;
		public Texture dead_Texture;
		public ParticleSystem player_run;
		public player_animator animator;
		public Camera kamera;
		private bool tapOn;
		public GameObject M_anchor;
		public UISprite M_left, M_right;
		/// <summary>
		/// Signed input level, ramped by M_skin each tick and held between about -1 and 1; its sign
		/// picks the side and its size scales speed, push force and effects.
		/// </summary>
		private float MoveSkin;
		public float M_skin;

		
		private float defaultZ;
		private Vector3 defaScale;
		public GameObject dead_hit_coli;
		
		
		public float width_force;
		
		private float _damage_impact;
		public float jump_force;
		public float release_force;
		public float damage_impact;
		
		private Vector3 move0;
        private Vector3 dir = new Vector3(0, 0, 0);
		
		private CharacterController character;
		private Vector3 velocity;
		private bool canJump = true;
		public float jump_gravity;
		public float _gravity;
		public GameObject catchzone;
		public float inAirMultiplier;
		private int r_int = 180;
		private int r_boo = 3;
		//1-hidari 3-migi
		
		private bool r_interval;
		private int release_int;
		private int rotate_int;
		private bool catch_interval=false;
		
		private bool damage_interval;
		private bool releaseOn;
		private Rigidbody Rbody;
		
		private int clone_ro;
		
		private Vector3 movement = Vector3.zero;
		private Color default_c;
		private int damage_count=0;
		
		private bool RunBgmBoo;
		
		private bool MoveStop;
		
		private float timepush = 2f;
		private float whidetime;
		
		//action/shake
		private float time_update =0.02f;
		void Start () {
		defaScale = transform.localScale;
		default_c = M_left.color; 
		M_left.color = new Color(5/255.0f,229/255.0f,188/255.0f,1); 
		
		defaultZ = transform.position.z;
		// Screen position of the anchor; touches in the lower-left quarter are split into right
		// and left input by its x.
		move0 = kamera.camera.WorldToScreenPoint(M_anchor.transform.position);
		character = GetComponent(typeof(CharacterController)) as CharacterController;
		}
		
		void Update () {
		bool le = true;
		///shake
		time_update += Time.deltaTime;
        	// Frame time is spent in whole 0.02-second ticks, so a long frame runs several ticks
        	// and a short one may run none; the hard-coded 0.02 factors below assume this tick
        	// length.
        	while (time_update >= 0.02f){
        	time_update-= 0.02f;
		
		
		
		//z-o-posi
		float posiNon = defaultZ;
		// Every tick the player is put back on the z it had at Start, so collisions cannot push it
		// off the play plane.
		var posiNon2 = transform.position;
		posiNon2.z=posiNon;
		var posiNon3 = transform.position = posiNon2;
		
		// The starting scale is restored only under a parent with this exact name; under any other
		// parent the scale is left as is.
		if(transform.parent.gameObject.name =="2D Side Scroller"){
			transform.localScale = defaScale;
		}
		
		Vector3 move = Vector3.zero;
		
		if(!MoveStop){
		for (var i = 0; i < Input.touchCount; ++i) {
			// A touch at or right of the anchor raises MoveSkin by M_skin per tick; only
			// Stationary or Moved phases count. The cap is applied a tick late: with M_skin 0.3
			// the values run 0.3, 0.6, 0.9, 1.2, then 1.
			if ( Screen.width/2 >= Input.GetTouch(i).position.x && Screen.height/2 >= Input.GetTouch(i).position.y &&move0.x <= Input.GetTouch(i).position.x ) {
		        if(Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved){
		        tapOn = true;
		        if(MoveSkin >= 1){
		        	MoveSkin = 1;
		        }else{
		        	MoveSkin+=M_skin;
		        }
		        }
		      }else if(Screen.width/2 >= Input.GetTouch(i).position.x && Screen.height/2 >= Input.GetTouch(i).position.y && move0.x > Input.GetTouch(i).position.x ){
		      	if(Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved){
		      	tapOn = true;
		      		if(MoveSkin <= -1){
		        		MoveSkin = -1;
		        	}else{
		        		MoveSkin-=M_skin;
		        	}
		      	}
		      }
		    }
		    }
		    // With no counted touch this tick, MoveSkin steps back toward zero by M_skin and snaps
		    // to 0 once within 0.1.
		    if(!tapOn){
		    	if(Mathf.Abs(MoveSkin) <= 0.1f){
		    		MoveSkin = 0;
		    	}else if(MoveSkin >= 0){
		    		MoveSkin -= M_skin;
		    	}else if (MoveSkin <= 0){
		    		MoveSkin += M_skin ;
		    	}
		    }
		    // Cleared every tick so the decay resumes as soon as touches stop.
		    tapOn = false;
			// For example, MoveSkin -0.5 with backwardSpeed 4 gives x = -2 per second before the
			// tick scaling.
			if(MoveSkin >=0){
				move = Vector3.right * forwardSpeed * MoveSkin;
			}else{
				move = Vector3.right * backwardSpeed * MoveSkin;
			}

			// St.jumpbutton is cleared only on a grounded tick, so a press made in the air stays
			// set and jumps on the first grounded tick.
			if (character.isGrounded) {
				if(St.jumpbutton){
				velocity = character.velocity;
				velocity.y = jumpSpeed;
				St.Stobj.SendMessage("player_jumpBgm1",SendMessageOptions.DontRequireReceiver);
				}
				St.jumpbutton = false;
			}
			else {
				// In the air, vertical velocity gains gravity times jump_gravity each tick and
				// horizontal control is scaled by inAirMultiplier.
				velocity.y += Physics.gravity.y*0.02f * jump_gravity;
				move.x *= inAirMultiplier;	//if in air
			}
		

			if(catch_interval){
			move.x =0;
			}
			
			// Knock-back is assigned after the catch override, so it wins when both are active.
			if(damage_interval){
			move.x = _damage_impact;
			}
			
			move.y += velocity.y;
			move.y += _gravity;
			
			
			// Everything above is per second; scaling here turns it into this tick's
			// displacement.
			move *= 0.02f;

			// le is always true, so these checks only require being grounded.
			if(Mathf.Abs(MoveSkin) >= 0.8f && character.isGrounded == le){
			player_run.enableEmission = true;	
			}else{
			player_run.enableEmission = false;		
			}
			
			// RunBgmBoo lets the run sound fire once per run; it re-arms only after the input
			// level drops below 0.6.
			if(Mathf.Abs(MoveSkin) >= 0.6f){
				if(!RunBgmBoo && character.isGrounded == le){
				St.Stobj.SendMessage("PlayerRun_BGM1",SendMessageOptions.DontRequireReceiver);
				RunBgmBoo = true;
				}
			}else{
			RunBgmBoo = false;
			}
			
			animator.movey(velocity.y);
			animator.movex(Mathf.Abs(MoveSkin));
			// OnControllerColliderHit zeroes timepush while pushing; ten ticks (0.2 s) without a
			// push hit clear the push animation.
			timepush += 0.02f;
			if(timepush >= 0.2f){
			animator.push(false);	
			}
			if(character.isGrounded){
			animator.isground(true);
			}else{
			animator.isground(false);			
			}
			
			// The arrow sprites follow the final move.x, so knock-back also lights the arrow on
			// the side it pushes toward.
			if(move.x ==0){
				M_left.color = default_c;
				M_right.color = default_c;
				
			}else if(move.x > 0){
				M_right.color = new Color(141/255.0f,211/255.0f,54/255.0f,default_c.a);
				M_left.color = default_c;
				
			}else if(move.x < 0){
				M_left.color = new Color(141/255.0f,211/255.0f,54/255.0f,default_c.a);
				M_right.color = default_c;
			}
			
		
		// After this move, a grounded character has its velocity zeroed so downward speed does not
		// build up while standing.
		character.Move (move);

				//reset    
				if (character.isGrounded) velocity = Vector3.zero;
				
		//rotate_catch OK
		if(catch_interval){
			// The catch spin is 18 steps of 20 degrees, one full turn, with catchzone turned the
			// opposite way by the same amount.
			if(rotate_int < 360){
				transform.Rotate(0,20,0);
				catchzone.transform.Rotate(0,-20,0);
				rotate_int +=20;
			}else{
				catch_interval = false;
			}
		}
		
		//rotate_migi_hidari OK
		if(!r_interval && !catch_interval){
   			if (MoveSkin > 0 && r_boo != 3){
   				r_boo = 3;
   				r_int = 0;
   			}else if(MoveSkin < 0 && r_boo != 1){
   				r_boo = 1;
   				r_int = 0;
   			}
   		}
   		
		// A facing turn is nine 20-degree steps (180 degrees); r_interval stays true until the
		// ninth step is done.
		switch(r_boo){
   		    case 1:
					if(r_int < 180){
						r_interval = true;
						transform.Rotate(0,20,0);
						catchzone.transform.Rotate(0,-20,0);
						r_int +=20;
					}
					else if(r_int >= 180){
						r_interval = false;
				}
				break;
   			case 3:
					if(r_int < 180){
						r_interval = true;
						transform.Rotate(0,-20,0);
						catchzone.transform.Rotate(0,20,0);
						r_int +=20;
					}
					else if(r_int >= 180){
						r_interval = false;
				}
			break;
			}
		}
	}
		
		/// <summary>
		/// Bodies tagged rigidbody or push are handled only while releaseOn is false, that is,
		/// outside the span from Catch to the end of Release.
		/// </summary>
		void OnControllerColliderHit (ControllerColliderHit  hit) {
		if(!releaseOn){
         		if (hit.collider.tag == "rigidbody" || hit.collider.tag == "push"){
         		Rbody = hit.collider.attachedRigidbody;
         		if ((character.collisionFlags & CollisionFlags.Sides) != 0) {
					
					// The timer grows 0.02 per side hit and fires at 0.03, so not every hit
					// pushes: from zero the first hit reaches 0.02 and does nothing, the second
					// reaches 0.04 and fires.
					whidetime += 0.02f;
		        	if (whidetime >= 0.03f){
		        	whidetime-= 0.03f;
					// Force scales with MoveSkin, so its sign sets the push direction and a weaker
					// input pushes more gently.
					dir = new Vector3 (MoveSkin * width_force , 0,0); 
         			Rbody.rigidbody.AddForce (dir, ForceMode.Force); 
         			St.Stobj.SendMessage("RigidPush_BGM1",hit.gameObject.name,SendMessageOptions.DontRequireReceiver);

         			}
         			animator.push(true);
         			timepush =0;
				}
				// A body hit from below is pushed up by velocity.y times jump_force, with a small
				// sideways share.
				if ((character.collisionFlags & CollisionFlags.Above) != 0) {
					dir = new Vector3 (MoveSkin * (width_force * 0.001f), velocity.y * jump_force, 0); 
         			Rbody.rigidbody.AddForce (dir, ForceMode.Force);
         			
				}
         		}
         	}
		}
		
		/// <summary>
		/// Starts the full catch spin run by Update, and sets releaseOn, which pauses push handling
		/// until Release ends.
		/// </summary>
		public void Catch () {
			
			catch_interval = true;
			rotate_int = 0;
			
			releaseOn = true;
			
			//animator-cach
			animator.cach();
		}
		
		/// <summary>
		/// Throws along the facing: r_boo 1 gives x sign -1, 3 gives +1. The clone becomes a solid
		/// rigidbody-tagged collider, is pinned to the player's plane and detached, and after 0.05
		/// s gets (±0.2, 1, 0) times release_force, e.g. 100 gives (±20, 100, 0). An exception from
		/// the force call is swallowed, and releaseOn is still cleared.
		/// </summary>
		public IEnumerator Release (GameObject clone) {
		
		switch(r_boo){
			case 1:
			release_int = -1;
			break;
			
			case 3:
			release_int = 1;
			break;
		}
		
			clone.tag = "rigidbody";
			clone.collider.isTrigger = false;
			clone.collider.enabled = true;
			
			///just_position
			float posiNon = defaultZ;
			var posiNon2 = clone.transform.position;
			posiNon2.z=posiNon;
			var posiNon3 = clone.transform.position = posiNon2;

			clone.transform.parent = null;
			yield return new WaitForSeconds (0.05f);
			try{
			var R1 = clone.collider.attachedRigidbody;
			R1.rigidbody.AddForce(new Vector3(release_int * 0.2f,1,0) * release_force, ForceMode.Force);
			}catch(System.Exception e){
			
			}
			releaseOn = false;
			//animator-release
			animator.release();
		}
		
		/// <summary>
		/// Each hit raises damage_count and sends it as HP2, bounces the player up, and sets
		/// knock-back against the input, e.g. damage_impact 3 with MoveSkin 1 gives -3 per second.
		/// The first two hits give 0.5 s of knock-back and 1.5 s of St.muteki_boo; from the third
		/// on, it disables dead_hit_coli and starts the death animation.
		/// </summary>
		public IEnumerator damage (){
		
		//ham_count
		damage_count += 1;
		St.Stobj.SendMessage("HP2",damage_count,SendMessageOptions.DontRequireReceiver);
		
		velocity.y = jump_gravity * 2.8f;
		_damage_impact = damage_impact * -MoveSkin;
		
		if(damage_count <= 2){
		player_render.SendMessage("onenabled",SendMessageOptions.DontRequireReceiver);
		damage_interval = true;
		St.muteki_boo = true;
		
		yield return new WaitForSeconds (0.5f);
		
		damage_interval = false;
		
		
		yield return new WaitForSeconds (1f);
		St.muteki_boo = false;
		}else{
		
		damage_interval = true;
		
		yield return new WaitForSeconds (0.5f);
		
		damage_interval = false;
		
		dead_hit_coli.SetActiveRecursively(false);
		
		animator.dead(true);
		}
	}
	
	/// <summary>
	/// Disabling the controller and this component stops all movement. Each child of catchzone
	/// becomes a solid collider tagged rigidbody, as Release does for one object.
	/// </summary>
	public IEnumerator dead_kan (){
	yield return new WaitForSeconds (0.1f);
	St.Stobj.SendMessage("Pdead_bgm",SendMessageOptions.DontRequireReceiver);
	character.enabled = false;
	enabled = false;
	
	//animator
	animator.dead_ani();
	
	St.Stobj.SendMessage("gameover_on2",SendMessageOptions.DontRequireReceiver);
	player_render.renderer.material.mainTexture = dead_Texture;
	transform.eulerAngles = new Vector3 (0,180,0);
		for( var i=0; i<catchzone.transform.childCount; i++){
		GameObject cachrigi = null;
		cachrigi = catchzone.transform.GetChild(i).gameObject;
		cachrigi.tag = "rigidbody";
		cachrigi.collider.isTrigger = false;
		cachrigi.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// With St.sora_jump true the bounce is twice that of false: jump_gravity times 4 versus 2.
	/// </summary>
	public void enemi_jump(){
		var y1 = true;
		var y2 = St.sora_jump;
		if(y1 == y2){
		velocity.y = jump_gravity * 4;
		}else if(y2 == false){
		velocity.y = jump_gravity * 2;
		}
	}
	
	public void enab () {
	enabled = false;
	}
	
	public void JumpBoxKan (float jumpY) {
	velocity.y = jumpY;
	}
	/// <summary>
	/// Returns the facing code, 1 or 3.
	/// </summary>
	public int PlayerDir () {
	return r_boo; 
	}
	public void MoveStopKan (bool boo) {
	MoveStop = boo; 
	}

	/// <summary>
	/// Gives the same bounce and 0.5 s knock-back as damage, but with x fixed at -2 and without
	/// counting a hit.
	/// </summary>
	public IEnumerator BossSnailHit () {
		
		velocity.y = jump_gravity * 2.8f;
		_damage_impact = -2;
		
		damage_interval = true;
        
        yield return new WaitForSeconds (0.5f);
        
        damage_interval = false;
	}
}
