/*
 * Raft that sits still until the player's attack collider touches it. It then speeds up sideways
 * toward a goal point read from a marker object, bobbing up and down as it goes. While that
 * collider overlaps, the player is moved by the same amount. Movement runs in fixed 0.02 s steps
 * inside Update. Near the goal the raft snaps there and keeps only the bob.
 */
using UnityEngine;

[System.Serializable]
public class ikada : MonoBehaviour
{
	/// <summary>
	/// Per-step change to MoveSkin. Start moves the inspector value into _MoveSkin and sets this to
	/// 0, so the raft cannot speed up until OnTriggerEnter restores it.
	/// </summary>
	public float M_skin;
	public float forwardSpeed;
	public float backwardSpeed;
	public float UpDownSokudo;
	public float UpDown;
	public GameObject pingGoal;
	public ParticleSystem particle;
	private Vector3 _ping_goal;
	private Vector3 rvec;
	private Vector3 play_posi;
	private float MoveSkin;
	private bool move_stop;
	private float defaultZ;
	private Vector3 velocity;
	private int r_int;
	private int r_boo;
	private bool r_interval;
	private int rotate_int;
	private Vector3 movement;
	private bool playerColiBoo;
	private float _MoveSkin;
	private float time_update;
	
	public ikada ()
	{
		forwardSpeed = 4;
		backwardSpeed = 4;
		UpDownSokudo = 1;
		UpDown = 0.1f;
		r_int = 180;
		r_boo = 3;
		movement = Vector3.zero;
		// Starting at one full step makes the first Update run one step at once.
		time_update = 0.02f;
	}
	
	public void Start ()
	{
		// The goal position is copied before the marker object is destroyed, so later steps never
		// read the destroyed object.
		this._ping_goal = pingGoal.transform.position;
		Destroy(pingGoal);
		this.defaultZ = transform.position.z;
		this._MoveSkin = M_skin;
		this.M_skin = 0;
		this.particle.enableEmission = false;
	}
	
	public void Update ()
	{
		bool lf = true;
		this.time_update += Time.deltaTime;
		// Fixed-step loop. For example, a 0.05 s frame with 0.02 carried over runs three steps and
		// carries 0.01 into the next frame.
		while ((this.time_update >= 0.02f))
		{
			this.time_update -= 0.02f;
			Vector3 vector;
			float num;
			bool flag;
			UnityEngine.Vector3 position;
			UnityEngine.Vector3 depth;
			// Z is reset to its starting value at every step, so only x and y ever change.
			depth = transform.position;
			depth.z = this.defaultZ;
			transform.position = depth;
			vector = Vector3.zero;
			num = Mathf.Sin((Time.time * this.UpDownSokudo));
			this.play_posi = (this._ping_goal - transform.position).normalized;
			// MoveSkin ramps toward +1 when the goal lies to the right and toward -1 when it lies
			// to the left. It can pass the limit by up to one M_skin for a step before being set
			// back. For example, an M_skin of 0.1 takes ten steps to go from 0 to 1.
			if ((this.play_posi.x >= 0))
			{
				if ((this.MoveSkin >= 1))
				{
					this.MoveSkin = 1;
				}
				else
				{
					this.MoveSkin += this.M_skin;
				}
			}
			else if ((this.play_posi.x <= 0))
			{
				if ((this.MoveSkin <= -1))
				{
					this.MoveSkin = -1;
				}
				else
				{
					this.MoveSkin -= this.M_skin;
				}
			}
			flag = this.move_stop;
			// When move_stop is true, MoveSkin eases back toward 0 by M_skin per step and snaps to
			// 0 once it is within 0.1.
			if ((flag == lf))
			{
				if ((Mathf.Abs(this.MoveSkin) <= 0.1f))
				{
					this.MoveSkin = 0;
				}
				else if ((this.MoveSkin >= 0))
				{
					this.MoveSkin -= this.M_skin;
				}
				else if ((this.MoveSkin <= 0))
				{
					this.MoveSkin += this.M_skin;
				}
			}
			// The sign of MoveSkin picks which speed scale applies. A negative MoveSkin times
			// backwardSpeed gives leftward motion.
			if ((this.MoveSkin >= 0))
			{
				vector = ((Vector3.right * this.forwardSpeed) * this.MoveSkin);
			}
			else
			{
				vector = ((Vector3.right * this.backwardSpeed) * this.MoveSkin);
			}
			float x;
			// Within 0.1 of the goal, x snaps onto it and the speeds and M_skin are zeroed. Later
			// steps therefore add no sideways motion and only the bob remains.
			if ((Vector3.Distance(this._ping_goal, transform.position) < 0.1f))
			{
				x = this._ping_goal.x;
				position = transform.position;
				position.x = x;
				transform.position = position;
				vector = new Vector3(0, 0, 0);
				this.M_skin = 0;
				this.forwardSpeed = 0;
				this.backwardSpeed = 0;
			}
			// The bob is sin(Time.time * UpDownSokudo) * UpDown per second, scaled by the step
			// length. With UpDown 0.1, it moves at most 0.002 per step.
			vector.y = (num * this.UpDown);
			vector *= 0.02f;
			transform.position = (transform.position + vector);
			// The player receives exactly the raft's displacement for this step, so they stay in
			// place relative to it.
			if (this.playerColiBoo)
			{
				St._player.transform.position = (St._player.transform.position + vector);
			}
			float y;
			UnityEngine.Vector3 vector2;
			y = -1.435343f;
			// The particle object's y is pinned to a fixed world height at every step.
			vector2 = this.particle.transform.gameObject.transform.position;
			vector2.y = y;
			this.particle.transform.gameObject.transform.position = vector2;
		}
	}
	
	public void OnTriggerEnter (UnityEngine.Collider other)
	{
		if ((other.gameObject.tag == "enemy"))
		{
			print("aa");
		}
		// Touching attack_coli starts the ride: it restores the saved acceleration and turns on
		// particle emission.
		if ((other.gameObject.name == "attack_coli"))
		{
			this.playerColiBoo = true;
			this.M_skin = this._MoveSkin;
			this.particle.enableEmission = true;
		}
	}
	
	public void OnTriggerExit (UnityEngine.Collider other)
	{
		// Leaving only stops carrying the player. The acceleration stays restored.
		if ((other.gameObject.name == "attack_coli"))
		{
			this.playerColiBoo = false;
		}
	}
	
	public void childKan (UnityEngine.GameObject obj)
	{
		print(obj);
	}
	
	public void visible_off ()
	{
		off();
	}
	
	/// <summary>
	/// Forwards enemy_off to components on this same GameObject; visible_off reaches it through
	/// here.
	/// </summary>
	public void off ()
	{
		gameObject.SendMessage("enemy_off", SendMessageOptions.DontRequireReceiver);
	}
}
