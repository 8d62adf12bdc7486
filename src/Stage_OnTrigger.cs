/*
 * Forwards each trigger entry by anything not tagged Player to sendOBJ as HitOnTrigger, with no
 * receiver required.
 */
using System;
using UnityEngine;

[Serializable]
public class Stage_OnTrigger : MonoBehaviour
{
  public GameObject sendOBJ;
  public Stage_OnTrigger()
  {
  }

  public virtual void OnTriggerEnter( Collider other )
  {
    if (other.gameObject.tag != "Player")
    {
      sendOBJ.SendMessage( "HitOnTrigger", SendMessageOptions.DontRequireReceiver );
    }
  }
  
  public virtual void Main()
  {
  }
}
