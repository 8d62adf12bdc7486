/*
 * Button handler that resets every active object tagged rigid_zero, rigidbody or push. Each object
 * gets a TimeSlip_eff at its current position and then a zero_posi message, and TimeSlip_Bgm1 is
 * sent once after all three groups.
 */
using System;
using UnityEngine;

[Serializable]
public class time_slip : MonoBehaviour
{
	public void OnClick()
	{
		GameObject[] zeroObj = GameObject.FindGameObjectsWithTag ("rigid_zero");	
		foreach (GameObject obj in zeroObj)
		{
			// TimeSlip_eff is sent before zero_posi, so it uses the position the object had before
			// the reset.
			St.Stobj.SendMessage ("TimeSlip_eff", obj.transform.position , (SendMessageOptions)1);
			obj.SendMessage ("zero_posi", (SendMessageOptions)1);
		}
		GameObject[] rigidObj = GameObject.FindGameObjectsWithTag ("rigidbody");	
		foreach (GameObject obj in rigidObj)
		{
			St.Stobj.SendMessage ("TimeSlip_eff", obj.transform.position , (SendMessageOptions)1);
			obj.SendMessage ("zero_posi", (SendMessageOptions)1);
		}
		GameObject[] pushObj = GameObject.FindGameObjectsWithTag ("push");	
		foreach (GameObject obj in pushObj)
		{
			St.Stobj.SendMessage ("TimeSlip_eff",obj.transform.position, (SendMessageOptions)1);
			obj.SendMessage ("zero_posi", (SendMessageOptions)1);
		}
		St.Stobj.SendMessage ("TimeSlip_Bgm1", (SendMessageOptions)1);
	}
}
