/*
 * Spins the object in fixed 0.02-second steps until its z angle reaches 335 degrees, then snaps z
 * back to zero, turns its collider on and pauses for loopinterval seconds before spinning again
 * with the collider off. OnEnable holds back the first spin by interval seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoopRotation_inver : MonoBehaviour {

    public float interval = 0;
    public float loopinterval = 2;
    public float speed = 1;
    public float x;
    public float y;
    public float z = 1;
    private bool UpEnabled = false;
    /// <summary>
    /// Starts at one full step, so the first Update after the delay rotates at once.
    /// </summary>
    private float time_update = (float)0.02;



    public virtual void  Update (){
        if (UpEnabled) {
            time_update += Time.deltaTime;
            if (time_update >= (float)0.02) {
                transform.Rotate(x,y,z);
                // Subtracting rather than resetting carries leftover time into the next step.
                time_update -= (float)0.02;
                if (transform.eulerAngles.z >= 335) {
                    enabled = false;
                    collider.enabled = true;
                    int zeroAngle = 0;
                    Vector3 euler = transform.eulerAngles;
                    euler.z = zeroAngle;
                    transform.eulerAngles = euler;
                    StartCoroutine(wait());
                }
                
            }
        }
    }

    public virtual IEnumerator wait (){
        yield return new WaitForSeconds(loopinterval);
        enabled = true;
        collider.enabled = false;
    }



    public virtual void  OnEnable (){
        StartCoroutine(_inter());
    }

    public virtual IEnumerator _inter (){
        enabled = true;
        yield return new WaitForSeconds(interval);
        UpEnabled = true;
    }



    public virtual void Main (){
        // Scales the per-step rotation, e.g. z of 1 with speed 3 turns 3 degrees per step.
        x *= speed;
        y *= speed;
        z *= speed;
    }

}
