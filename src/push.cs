/*
 * Physics block. With EnemyHit set, a hit on an Enemy-tagged collider fast enough on x or y
 * reports Jump_hit and tells the enemy it is dead. Any hard vertical impact requests a fall sound
 * named after this object.
 */
using UnityEngine;

[System.Serializable]
public class push : MonoBehaviour
{
	public bool EnemyHit;
	public GameObject rigid_zero;
	public push () {}
	public void visible_off ()
	{
		// rigid_zero is moved to this block's position before the block is deactivated.
		this.rigid_zero.transform.position = this.transform.position;
		this.gameObject.SetActiveRecursively(false);
	}
	
	public void OnCollisionEnter (UnityEngine.Collision hit)
	{
		string hitTag;
		if (this.EnemyHit)
		{
			hitTag = hit.collider.tag;
			if ((hitTag == "Enemy"))
			{
				// Either axis is enough. For example, a relative velocity of (0.3, -0.5) passes on
				// y.
				if (((Mathf.Abs(hit.relativeVelocity.x) >= 0.4f) || Mathf.Abs(hit.relativeVelocity.y) >= 0.4f))
				{
					St.Stobj.SendMessage("Jump_hit", SendMessageOptions.DontRequireReceiver);
					hit.gameObject.SendMessage("enemy_dead", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// This check runs whether or not EnemyHit is set.
		if ((Mathf.Abs(hit.relativeVelocity.y) >= 3f))
		{
			St.Stobj.SendMessage("RigidFall_BGM1", this.gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
