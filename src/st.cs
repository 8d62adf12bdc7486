/*
 * Holds scene-wide static state that other scripts read and write: this object, the player and
 * camera, input and state flags, coin objects and a 40-entry int table. Main copies the inspector
 * references into statics and clears the instance fields. Start resets score, gold and the
 * game-over flag each time a scene with this object starts, since statics keep their values across
 * scene loads.
 */
using UnityEngine;

public class St : MonoBehaviour {
	public GameObject player;
	public GameObject kamera;
	public GameObject CoinObj1;
	public GameObject CoinObj2;
	public GameObject CoinObj3;
	public GameObject CoinObj4;
	public GameObject CoinObj5;
	public GameObject CoinObj6;
	public GameObject CoinObj7;
	/// <summary>
	/// Filled from CoinObj1 to CoinObj7, in that order, in Main.
	/// </summary>
	public static GameObject[] CoinObj = new GameObject[7];
	public static float St_GoldInt;
	public static float St_ScoreInt;
	public static bool jumpbutton = false;
	public static bool sora_jump = false;
	public static bool muteki_boo = false;
	public static bool gameovera = false;
	public static int St_SitudoInt =1;
	public static int St_SitudoNow;
	/// <summary>
	/// Main sets entries 0 to 22 to 0 and 23 to 32 to 1, then 33 to 39 to 4, 2, 2, 3, 4, 5, 6.
	/// </summary>
	public static int[] CoinKakuritu = new int[40];
	
	public static GameObject Stobj;
	
	public static GameObject _player;
	public static GameObject _kamera;
	
	void Start(){
	// Situdo_int is always 0, so St_SitudoNow starts at 0 while St_SitudoInt starts at 1.
	var Situdo_int  = 0;
	St_SitudoInt = 1;
	St_GoldInt = 0f;
	St_ScoreInt = 0;
	gameovera = false;
	St_SitudoNow = Situdo_int;
	}
	
	/// <summary>
	/// Forwards the flag to the player's MoveStopKan, so other objects can send it to St.Stobj
	/// without a reference to the player.
	/// </summary>
	void MoveStopKan (bool boo) {
		_player.SendMessage("MoveStopKan", boo, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The engine calls Main right after Awake, as it does the top-level code of the converted
	/// scripts; it sets the statics that the other scripts read.
	/// </summary>
	void Main () {
	Stobj = transform.gameObject;
		
		_player = player;
		_kamera = kamera;
		
		CoinObj[0] = CoinObj1;
		CoinObj[1] = CoinObj2;
		CoinObj[2] = CoinObj3;
		CoinObj[3] = CoinObj4;
		CoinObj[4] = CoinObj5;
		CoinObj[5] = CoinObj6;
		CoinObj[6] = CoinObj7;
		
		// Once copied, the instance fields are cleared, so later code must read the static array.
		CoinObj1 = null;
		CoinObj2 = null;
		CoinObj3 = null;
		CoinObj4 = null;
		CoinObj5 = null;
		CoinObj6 = null;
		CoinObj7 = null;
		
		CoinKakuritu[0] = 0;
		CoinKakuritu[1] = 0;
		CoinKakuritu[2] = 0;
		CoinKakuritu[3] = 0;
		CoinKakuritu[4] = 0;
		CoinKakuritu[5] = 0;
		CoinKakuritu[6] = 0;
		CoinKakuritu[7] = 0;
		CoinKakuritu[8] = 0;
		CoinKakuritu[9] = 0;
		
		CoinKakuritu[10] = 0;
		CoinKakuritu[11] = 0;
		CoinKakuritu[12] = 0;
		CoinKakuritu[13] = 0;
		CoinKakuritu[14] = 0;
		CoinKakuritu[15] = 0;
		CoinKakuritu[16] = 0;
		CoinKakuritu[17] = 0;
		CoinKakuritu[18] = 0;
		CoinKakuritu[19] = 0;
		CoinKakuritu[20] = 0;
		CoinKakuritu[21] = 0;
		CoinKakuritu[22] = 0;
		CoinKakuritu[23] = 1;
		
		CoinKakuritu[24] = 1;
		CoinKakuritu[25] = 1;
		CoinKakuritu[26] = 1;
		CoinKakuritu[27] = 1;
		CoinKakuritu[28] = 1;
		CoinKakuritu[29] = 1;
		CoinKakuritu[30] = 1;
		CoinKakuritu[31] = 1;
		CoinKakuritu[32] = 1;
		CoinKakuritu[33] = 4;
		CoinKakuritu[34] = 2;
		CoinKakuritu[35] = 2;
		CoinKakuritu[36] = 3;
		CoinKakuritu[37] = 4;
		CoinKakuritu[38] = 5;
		CoinKakuritu[39] = 6;
		
	}
}
