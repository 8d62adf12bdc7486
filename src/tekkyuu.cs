/*
 * Gives an object three handlers: rakka sends wigglee to the camera, delet sends CloudDustKan2
 * with its position and hides render, and turn shows render again 2 s after it starts.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tekkyuu : MonoBehaviour
{
	public GameObject render;
	public void rakka ()
	{
		St._kamera.SendMessage ("wigglee", (SendMessageOptions)1);
		
	}
	
	public IEnumerator turn ()
	{
		yield return new WaitForSeconds ((float)2);
		render.gameObject.SetActiveRecursively (true);
	}
	
	public void delet ()
	{
		St.Stobj.SendMessage ("CloudDustKan2", transform.position, (SendMessageOptions)1);
		render.gameObject.SetActiveRecursively (false);
	}
}
