/*
 * Reparents objects that enter this trigger under this transform. For an Enemy tag, the hit
 * object's parent is attached with its collider switched off. A rigidbody-tagged object is
 * attached directly.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformChild : MonoBehaviour
{
  public TransformChild()
  {
  }

  public virtual void OnTriggerEnter( Collider other )
  {
    if (other.gameObject.tag == "Enemy")
    {
	  other.gameObject.transform.parent.transform.collider.enabled = false;
      other.gameObject.transform.parent.transform.parent = this.transform;
    }
    else if ( other.gameObject.tag == "rigidbody" )
    {
      other.gameObject.transform.parent = this.transform;
    }
  }
  
  public virtual void Main()
  {
  }
}
