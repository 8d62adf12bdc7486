/*
 * Forwards a HitOnTrigger message to sendOBJ whenever a collider tagged Player enters this
 * trigger, with no error if nothing receives it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Player_OnTrigger : MonoBehaviour {

    public GameObject sendOBJ;



    public virtual void  OnTriggerEnter ( Collider other  ){
        string _hit_tag_ = other.gameObject.tag;
        if (_hit_tag_ == "Player") {
            sendOBJ.SendMessage("HitOnTrigger", SendMessageOptions.DontRequireReceiver);
        }
    }



    public virtual void Main (){
    }

}
