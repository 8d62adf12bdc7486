/*
 * delet acts only on every second call. It resets the count, spawns kusariPa at kusariPosi, plays
 * ani, and 4 s later sends Ontrue to maruta1 and maruta2.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tekkyuuC : MonoBehaviour
{
	public GameObject kusariPosi;
	public GameObject kusariPa;
	public GameObject maruta1;
	public GameObject maruta2;
	public Animation ani;
	private int delCount;
	public IEnumerator delet ()
	{
		
		delCount++;
		if (delCount >= 2) {
			delCount = 0;
			
	
			Instantiate (kusariPa, kusariPosi.transform.position, kusariPosi.transform.rotation);
			ani.animation.Play ();
			yield return new WaitForSeconds ((float)4);
			maruta1.SendMessage ("Ontrue", (SendMessageOptions)1);
			maruta2.SendMessage ("Ontrue", (SendMessageOptions)1);
		}
	}
}
