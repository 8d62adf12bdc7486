/*
 * Moves the camera toward a target on fixed 0.02-second ticks: x always eases after it with
 * SmoothDamp, while y follows only in bursts, offset by kamera_bottom.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {

	public Transform target;
	public float smoothTime = 0.3f;

	private Transform thisTransform;
	private Vector2 velocity;
	private Vector3 play_posi;
	
	private Vector3 t_posi;
	
	public float kamera_bottom;
	
	
	private bool ymove; 
	private bool movestop = true;
	
	private float time_update =0.02f;
	
	void Start () {
		thisTransform = transform;
	}

	void Update () {
		///shake
		time_update += Time.deltaTime;
        	while (time_update >= 0.02f){
        	time_update-= 0.02f;
		t_posi = transform.localPosition;
		t_posi.y -= kamera_bottom;
		play_posi = (target.transform.localPosition - t_posi).normalized;
		// Vertical follow starts once the normalized offset to the target has a y share of 0.2 or
		// more, and stops when it falls to 0.01. The share is a direction, not a distance: a
		// target 10 units across and 1 up gives about 0.1, so the camera holds still.
		if(Mathf.Abs(play_posi.y) >= 0.2f && movestop){
			movestop = false;
			ymove = true;
		}
		if(Mathf.Abs(play_posi.y) > 0.01f && ymove == true){
		float newPosX = Mathf.SmoothDamp( thisTransform.position.y, target.position.y + kamera_bottom, ref velocity.y, smoothTime, Mathf.Infinity, 0.02f );
		var posi = thisTransform.position;
		posi.y = newPosX;
		thisTransform.position = posi;
		}else{
		movestop = true;
		ymove = false;
		}
		

		float newPosX2 = Mathf.SmoothDamp( thisTransform.position.x, target.position.x, ref velocity.x, smoothTime, Mathf.Infinity, 0.02f );
		var posi1 = thisTransform.position;
		posi1.x = newPosX2;
		thisTransform.position = posi1;
		}
	}
}
