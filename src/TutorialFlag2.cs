/*
 * Tutorial trigger whose GameObject name is its number. Start disables the collider when that
 * tutorial's TutoCount key is already 1. A Player entry sends the name to the parent as TutoTriger
 * and then disables the collider, so it fires once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TutorialFlag2 : MonoBehaviour
{
  public TutorialFlag2()
  {
  }
  
  public virtual void Start()
  {
	  if(PlayerPrefs.GetInt("TutoCount" + int.Parse(((UnityEngine.Object) this.gameObject).name)) == 1)this.collider.enabled = false;
  }

  public virtual void OnTriggerEnter( Collider other )
  {
    if ( Convert.ToBoolean( RuntimeServices.EqualityOperator( ((Component) other).tag, "Player" ) ) )
    {
      ((Component) this.transform.parent).gameObject.SendMessage( "TutoTriger", ((UnityEngine.Object) this.gameObject).name, SendMessageOptions.DontRequireReceiver );
      ((Component) this).collider.enabled = false;
    }
  }
  
  public virtual void Main()
  {
  }
}
