/*
 * scri forwards a loading message to TitleMovie, and a missing receiver is ignored.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TitleAni : MonoBehaviour
{
  public GameObject TitleMovie;
  public TitleAni()
  {
  }

  public virtual void scri()
  {
    this.TitleMovie.SendMessage( "loading", SendMessageOptions.DontRequireReceiver );
  }
  
  public virtual void Main()
  {
  }
}
