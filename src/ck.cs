/*
 * Coroutine that enables the blink component and holds the shared invincibility flag true for one
 * second.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ck : MonoBehaviour
{
	public tenmetu tenmetu;
	public ck () {}
	public System.Collections.IEnumerator muteki ()
	{
		this.tenmetu.enabled = true;
		St.muteki_boo = true;
		yield return new WaitForSeconds(1f);
		St.muteki_boo = false;
	}
}
