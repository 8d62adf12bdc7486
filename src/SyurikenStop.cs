/*
 * Destroys its own GameObject on the first frame in which the assigned particle system reports
 * that it has stopped.
 */
using System;
using UnityEngine;

[Serializable]
public class SyurikenStop : MonoBehaviour
{
  public ParticleSystem shuriken;
  public SyurikenStop()
  {
  }

  public virtual void Update()
  {
    if (shuriken.isStopped)  Destroy(this.gameObject);
  }
  
  public virtual void Main()
  {
  }
}
