/*
 * After delay seconds, changes the sprite's fillAmount by speed every 0.02 s. The object
 * deactivates once the fill reaches 0 or below.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class field_fadeout : MonoBehaviour {
	private UISprite sprite;

	private float time_update = 0.02f;	// 更新間隔

	public float delay = 1.0f;	// フェードするまでの時間

	/*	フェードアウトの加算値
		フェードインしたい場合は正の値、フェードアウトならば負の値を代入する
	*/
	public float speed = -0.01f;

	float SpeedD;

	public IEnumerator  Start (){//最初のみ処理

		SpeedD=speed;
		speed=0;

		// Update is off during the delay; speed is held in SpeedD and set back when Update is
		// turned on again.
		enabled=false;

		// コンポーネントを取得
		sprite = gameObject.GetComponent <UISprite>();
		
		yield return new WaitForSeconds(delay);

		speed=SpeedD;
		enabled=true;

	}
	
	public void Update () {	// 毎フレーム実行

		time_update += Time.deltaTime;	//0.02秒

		if (time_update >= 0.02f){//0.02秒毎に実行

						// Subtracting rather than zeroing keeps the leftover time for the next
						// step.
						time_update -= 0.02f;

						sprite.fillAmount += speed;//フェードアウトする

						if (sprite.fillAmount <= 0) gameObject.SetActiveRecursively (false);
				}
	}
}
