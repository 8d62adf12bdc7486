/*
 * Copies St._kamera's x position into this object every frame, leaving y and z unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class waterScroll:MonoBehaviour
{
	public void Start ()
	{
	}
	
	public void Update ()
	{
		float OldPos = St._kamera.transform.position.x;
		Vector3 NewPos1;
		NewPos1 = transform.position;
        NewPos1.x = OldPos;
        transform.position = NewPos1;
    }
}
