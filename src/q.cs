/*
 * Receives the two camera-trip messages and prints "re" and "end".
 */
using UnityEngine;

[System.Serializable]
public class q: MonoBehaviour{
	
	public void CameraMoveTurnReturn (){
		print("re");
	}
	
	public void CameraMoveTurnReturnComp (){
		print("end");
	}
}
