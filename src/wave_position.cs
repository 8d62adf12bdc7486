/*
 * Each frame adds the sine of Time.time times sokudo, scaled by x, y and z, to the object's
 * position.
 */
using System;

using UnityEngine;

[Serializable]
public class wave_position : MonoBehaviour
{
	public float sokudo;
	public float x;
	public float y;
	public float z;

    public wave_position()
    {
        sokudo = 1;
    }

	public void Update ()
	{
		// The offset is added, not set, so the motion depends on frame rate. With sokudo 1 and x
		// 0.1, a frame at Time.time 1.57 moves the object about 0.1 on x.
		float PosX = Mathf.Sin (Time.time * sokudo);
        transform.position = transform.position + new Vector3(PosX * x, PosX * y, PosX * z);
    }
}
