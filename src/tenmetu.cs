using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks this object's renderer while enabled, then shows it and switches itself off.
/// </summary>
public class tenmetu : MonoBehaviour {
	public float tenmetu_time = 1.5f;

	void OnEnable () {
		StartCoroutine(blink());
	}

	IEnumerator blink () {
		for(int i = 0; i < tenmetu_time * 10; i++){
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds (0.1f);
		}
		renderer.enabled = true;
		enabled = false;
	}

	public void onenabled () {
		enabled = true;
	}
}
