/*
 * On Start, sets each of the three texture fields as the main texture of its matching material,
 * and backGroundT for backGround. Each assignment has its own empty catch, so one failing pair
 * does not stop the rest.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MaterialSet : MonoBehaviour {

    public Material backGround;

    public Texture backGroundT;

    public Material material1;

    public Material material2;

    public Material material3;

    public Texture texture1_1;

    public Texture texture2_2;

    public Texture texture3_3;



    public virtual void Start (){
        try {
            material1.mainTexture = texture1_1;
        } catch (Exception) {
        }
        try {
            material2.mainTexture = texture2_2;
        } catch (Exception) {
        }
        try {
            material3.mainTexture = texture3_3;
        } catch (Exception) {
        }
        try {
            backGround.mainTexture = backGroundT;
        } catch (Exception) {
        }
    }



    public virtual void Main (){
    }

}
