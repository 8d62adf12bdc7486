/*
 * Turns incoming messages into Animator parameters. The component stays disabled except after
 * dead. It is then enabled and waits for the isground parameter to become true, tells its parent
 * dead_kan and disables itself again. dead_ani clears the movement parameters and sets dead.
 */
using UnityEngine;
using System;

[Serializable]
public class player_animator : MonoBehaviour
{
	private Animator animator;
	private float moX;
	private bool isboo;
	public player_animator () {}
	public void Start ()
	{
		this.animator = this.GetComponent<Animator>();
		// Starting disabled means Update polls only after dead has been received.
		this.enabled = false;
	}
	
	public void Update ()
	{
		// The check reads the Animator parameter, which the isground message sets.
		if (this.animator.GetBool("isground"))
		{
			this.transform.parent.transform.gameObject.SendMessage("dead_kan", SendMessageOptions.DontRequireReceiver);
			this.enabled = false;
		}
	}
	
	public void movex (System.Single x)
	{
		this.moX = x;
		this.animator.SetFloat("movex", x);
	}
	
	public void movey (System.Single y)
	{
		this.animator.SetFloat("movey", y);
	}
	
	public void isground (System.Boolean boo)
	{
		this.isboo = boo;
		this.animator.SetBool("isground", boo);
	}
	
	public void push (System.Boolean boopush)
	{
		this.animator.SetBool("push", boopush);
	}
	
	public void cach ()
	{
		this.animator.SetBool("cach", true);
	}
	
	public void release ()
	{
		this.animator.SetBool("cach", false);
	}
	
	/// <summary>
	/// The argument is ignored; the call only turns on polling.
	/// </summary>
	public void dead (System.Boolean deadboo)
	{
		this.enabled = true;
	}
	
	public void dead_ani ()
	{
		this.animator.SetBool("cach", false);
		this.animator.SetFloat("movex", 0f);
		this.animator.SetFloat("movey", 0f);
		this.animator.SetBool("isground", false);
		this.animator.SetBool("push", false);
		this.animator.SetBool("dead", true);
	}
}
