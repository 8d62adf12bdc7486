/*
 * Once at start, scales x by hpNow/hpMax and prints the percentage; at 100/100, x is unchanged and
 * "100%" prints.
 */
using UnityEngine;

[System.Serializable]
public class Hp_sample : MonoBehaviour {
		float hpNow = 100;
		float hpMax = 100;
		float scale;
		string str;
		
		public void  Start (){
			scale = transform.localScale.x;	//scaleのxだけとる
			float size = hpNow / hpMax * scale;	//大きさ計算
			var wk1 = transform.localScale;
			wk1.x = size;
			transform.localScale = wk1;
			str = hpNow / hpMax * 100 + "%";
			print (str);
		
		}
}
