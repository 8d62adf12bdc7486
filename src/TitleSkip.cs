/*
 * A click enables the assigned loading_auto component.
 */
using System;
using UnityEngine;

[Serializable]
public class TitleSkip : MonoBehaviour
{
  public loading_auto loading_auto;
  public TitleSkip()
  {
  }

  public virtual void OnClick()
  {
    this.loading_auto.enabled = true;
  }
  
  public virtual void Main()
  {
  }
}
