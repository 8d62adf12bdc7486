/*
 * A click sends TutoClick to TutoFlag, with no receiver required. TutorialFlag handles that
 * message when it is attached there.
 */
using System;
using UnityEngine;

[Serializable]
public class TutoButton : MonoBehaviour
{
  public GameObject TutoFlag;
  public TutoButton()
  {
  }

  public virtual void OnClick()
  {
    TutoFlag.SendMessage( "TutoClick", SendMessageOptions.DontRequireReceiver );
  }
  
  public virtual void Main()
  {
  }
}
