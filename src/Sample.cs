/*
 * Draws three full-width buttons that hide, show or refresh an ad through AdMobManager.instance.
 */
using UnityEngine;

public class Sample : MonoBehaviour
{
	public void OnGUI() {	
		int i = 0;
		float ii = 0;
		//Hide
		if (GUI.Button(new Rect(ii, i++ * 100, Screen.width, 100), "Hide Ad")) {
			AdMobManager.instance.hide();
		}
		//Show
		float iii = 0;
		if (GUI.Button(new Rect(iii, i++ * 100, Screen.width, 100), "Show Ad")) {
			AdMobManager.instance.show();
		}
		//Refresh
		float iv = 0;
		if (GUI.Button(new Rect(iv, i++ * 100, Screen.width, 100), "Refresh Ad")) {
			AdMobManager.instance.refresh();
		}
	}
}
