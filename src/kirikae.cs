/*
 * Each frame where the accumulated time reaches 0.02 s moves the object speed units along x, at
 * most one step per frame.
 */
using UnityEngine;

[System.Serializable]
public class kirikae : MonoBehaviour {
	private float time_update = 0.02f;	// 更新間隔
	
	public float speed = 0.1f;
	
	public void Update () {

		time_update += Time.deltaTime;	//0.02秒

		if (time_update >= 0.02f){//0.02秒毎に実行
			transform.position=new Vector3(transform.position.x+speed,transform.position.y,transform.position.z);
			time_update -= 0.02f;
		}
	}
}
