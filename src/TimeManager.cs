/*
 * Spawns enemies on a one-second tick and raises difficulty every 30 ticks. Start copies the
 * thirty small and thirty big enemy prefabs and five spawn markers into arrays, destroys the
 * markers and starts TimeCount. Each TimeCount waits a second and calls TimeScript, and TimeScript
 * starts the next TimeCount, so the chain runs one tick at a time. Difficulty raises LevelInt,
 * which slides the three-prefab window that spawns pick from. Progress is reported to St.Stobj
 * through SendMessage. OnEnable starts a new chain when the component is enabled again after Start
 * has finished.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TimeManager: MonoBehaviour{
	public GameObject EnemyObj1;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj2;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj3;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj4;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj5;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj6;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj7;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj8;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj9;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj10;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj11;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj12;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj13;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj14;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj15;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj16;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj17;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj18;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj19;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj20;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj21;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj22;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj23;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj24;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj25;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj26;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj27;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj28;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj29;	// 普通の敵スポーンオブジェクト
	public GameObject EnemyObj30;	// 普通の敵スポーンオブジェクト
	
	/// <summary>
	/// Filled from EnemyObj1..30 in Start, so index i holds EnemyObj(i+1); spawns read indices
	/// LevelInt to LevelInt+2.
	/// </summary>
	private GameObject []EnemyObj= new GameObject [30];
	
	
public GameObject BigEnemyObj1;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj2;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj3;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj4;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj5;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj6;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj7;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj8;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj9;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj10;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj11;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj12;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj13;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj14;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj15;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj16;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj17;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj18;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj19;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj20;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj21;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj22;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj23;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj24;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj25;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj26;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj27;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj28;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj29;	// でかい敵スポーンオブジェクト
public GameObject BigEnemyObj30;	// でかい敵スポーンオブジェクト
	
	/// <summary>
	/// Filled the same way as EnemyObj and read with the same LevelInt window.
	/// </summary>
	private GameObject []BigEnemyObj= new GameObject [30];
	
	/// <summary>
	/// These are scene markers: only their positions are kept, and the objects are destroyed in
	/// Start.
	/// </summary>
	public GameObject EnemyPosi1,EnemyPosi2,EnemyPosi3,EnemyPosi4,EnemyPosi5;	// 敵の出現座標
	
	/// <summary>
	/// Five spawn points, picked with Random.Range(0,5), which returns 0 to 4.
	/// </summary>
	private Vector3 []EnemyPosi= new Vector3 [5];
	
	/// <summary>
	/// Ticks since the last small spawn.
	/// </summary>
	private int EnemyCount;	//ザコ敵Count
	/// <summary>
	/// Ticks since the last big spawn: 17 triggers the warning and 20 triggers the spawn.
	/// </summary>
	private int BigEnemyCount;	//でかい敵Count
	/// <summary>
	/// Ticks since the last difficulty rise; it resets at 30.
	/// </summary>
	private int LevelCount;	//30秒で難易度アップ
	/// <summary>
	/// Start of the prefab window, kept in 0..27 so LevelInt+2 never passes index 29.
	/// </summary>
	private int LevelInt;	//難易度アップCount
	
	/// <summary>
	/// Starts at 1 and rises by one every 30 ticks.
	/// </summary>
	private int situdo=1;	//難易度情報
	
	/// <summary>
	/// Whole seconds ticked since the chain began.
	/// </summary>
	private float TotalCount;	//累計時間
	
	/// <summary>
	/// OnEnable runs before Start on first activation; this stays false until setup is done, so no
	/// chain starts against empty arrays.
	/// </summary>
	private bool StartBoo;	//ゲームスタートしたかのBoo
	
	public IEnumerator  Start (){
		
		EnemyObj[0] = EnemyObj1;
		EnemyObj[1] = EnemyObj2;
		EnemyObj[2] = EnemyObj3;
		EnemyObj[3] = EnemyObj4;
		EnemyObj[4] = EnemyObj5;
		EnemyObj[5] = EnemyObj6;
		EnemyObj[6] = EnemyObj7;
		EnemyObj[7] = EnemyObj8;
		EnemyObj[8] = EnemyObj9;
		EnemyObj[9] = EnemyObj10;
		EnemyObj[10] = EnemyObj11;
		EnemyObj[11] = EnemyObj12;
		EnemyObj[12] = EnemyObj13;
		EnemyObj[13] = EnemyObj14;
		EnemyObj[14] = EnemyObj15;
		EnemyObj[15] = EnemyObj16;
		EnemyObj[16] = EnemyObj17;
		EnemyObj[17] = EnemyObj18;
		EnemyObj[18] = EnemyObj19;
		EnemyObj[19] = EnemyObj20;
		EnemyObj[20] = EnemyObj21;
		EnemyObj[21] = EnemyObj22;
		EnemyObj[22] = EnemyObj23;
		EnemyObj[23] = EnemyObj24;
		EnemyObj[24] = EnemyObj25;
		EnemyObj[25] = EnemyObj26;
		EnemyObj[26] = EnemyObj27;
		EnemyObj[27] = EnemyObj28;
		EnemyObj[28] = EnemyObj29;
		EnemyObj[29] = EnemyObj30;
		
		// Once copied, the inspector fields are cleared and the arrays become the only references
		// kept.
		EnemyObj1=null;
		EnemyObj2=null;
		EnemyObj3=null;
		EnemyObj4=null;
		EnemyObj5=null;
		EnemyObj6=null;
		EnemyObj7=null;
		EnemyObj8=null;
		EnemyObj9=null;
		EnemyObj10=null;
		EnemyObj11=null;
		EnemyObj12=null;
		EnemyObj13=null;
		EnemyObj14=null;
		EnemyObj15=null;
		EnemyObj16=null;
		EnemyObj17=null;
		EnemyObj18=null;
		EnemyObj19=null;
		EnemyObj20=null;
		EnemyObj21=null;
		EnemyObj22=null;
		EnemyObj23=null;
		EnemyObj24=null;
		EnemyObj25=null;
		EnemyObj26=null;
		EnemyObj27=null;
		EnemyObj28=null;
		EnemyObj29=null;
		EnemyObj30=null;
		
		BigEnemyObj[0] = BigEnemyObj1;
		BigEnemyObj[1] = BigEnemyObj2;
		BigEnemyObj[2] = BigEnemyObj3;
		BigEnemyObj[3] = BigEnemyObj4;
		BigEnemyObj[4] = BigEnemyObj5;
		BigEnemyObj[5] = BigEnemyObj6;
		BigEnemyObj[6] = BigEnemyObj7;
		BigEnemyObj[7] = BigEnemyObj8;
		BigEnemyObj[8] = BigEnemyObj9;
		BigEnemyObj[9] = BigEnemyObj10;
		BigEnemyObj[10] = BigEnemyObj11;
		BigEnemyObj[11] = BigEnemyObj12;
		BigEnemyObj[12] = BigEnemyObj13;
		BigEnemyObj[13] = BigEnemyObj14;
		BigEnemyObj[14] = BigEnemyObj15;
		BigEnemyObj[15] = BigEnemyObj16;
		BigEnemyObj[16] = BigEnemyObj17;
		BigEnemyObj[17] = BigEnemyObj18;
		BigEnemyObj[18] = BigEnemyObj19;
		BigEnemyObj[19] = BigEnemyObj20;
		BigEnemyObj[20] = BigEnemyObj21;
		BigEnemyObj[21] = BigEnemyObj22;
		BigEnemyObj[22] = BigEnemyObj23;
		BigEnemyObj[23] = BigEnemyObj24;
		BigEnemyObj[24] = BigEnemyObj25;
		BigEnemyObj[25] = BigEnemyObj26;
		BigEnemyObj[26] = BigEnemyObj27;
		BigEnemyObj[27] = BigEnemyObj28;
		BigEnemyObj[28] = BigEnemyObj29;
		BigEnemyObj[29] = BigEnemyObj30;
		
		BigEnemyObj1=null;
		BigEnemyObj2=null;
		BigEnemyObj3=null;
		BigEnemyObj4=null;
		BigEnemyObj5=null;
		BigEnemyObj6=null;
		BigEnemyObj7=null;
		BigEnemyObj8=null;
		BigEnemyObj9=null;
		BigEnemyObj10=null;
		BigEnemyObj11=null;
		BigEnemyObj12=null;
		BigEnemyObj13=null;
		BigEnemyObj14=null;
		BigEnemyObj15=null;
		BigEnemyObj16=null;
		BigEnemyObj17=null;
		BigEnemyObj18=null;
		BigEnemyObj19=null;
		BigEnemyObj20=null;
		BigEnemyObj21=null;
		BigEnemyObj22=null;
		BigEnemyObj23=null;
		BigEnemyObj24=null;
		BigEnemyObj25=null;
		BigEnemyObj26=null;
		BigEnemyObj27=null;
		BigEnemyObj28=null;
		BigEnemyObj29=null;
		BigEnemyObj30=null;
		
		// Positions are copied before the markers are destroyed below.
		EnemyPosi[0]=EnemyPosi1.transform.position;
		EnemyPosi[1]=EnemyPosi2.transform.position;
		EnemyPosi[2]=EnemyPosi3.transform.position;
		EnemyPosi[3]=EnemyPosi4.transform.position;
		EnemyPosi[4]=EnemyPosi5.transform.position;
		
		Destroy(EnemyPosi1);
		Destroy(EnemyPosi2);
		Destroy(EnemyPosi3);
		Destroy(EnemyPosi4);
		Destroy(EnemyPosi5);
		
		EnemyPosi1=null;
		EnemyPosi2=null;
		EnemyPosi3=null;
		EnemyPosi4=null;
		EnemyPosi5=null;
	
		yield return new WaitForSeconds(0.1f);
		
		// Set in the same step that starts the first chain, so OnEnable before this point cannot
		// start a second one.
		StartBoo=true;
		
		StartCoroutine(TimeCount());
	}
	
	public void OnEnable (){
		
		if(StartBoo)StartCoroutine(TimeCount());
	}
	
	public IEnumerator  TimeCount (){
		
		// WaitForSeconds follows Time.timeScale, so a time scale of 0 holds the tick.
		yield return new WaitForSeconds(1);//時間でCOUNT
		
		TimeScript();
	}
	
	public void TimeScript (){
		
		EnemyCount++;
		BigEnemyCount++;
		LevelCount++;
		
		// EnemyCount was just raised from 0, so this branch runs on every tick: one small enemy
		// per second.
		if(EnemyCount>=1){//1秒でZAKO出現
			
			EnemyCount = 0;
			
			// Random.Range with ints excludes the max; with LevelInt 2, one of EnemyObj[2..4]
			// spawns at a random point, using the manager's rotation.
			Instantiate(EnemyObj[Random.Range(LevelInt,LevelInt+3)],EnemyPosi[Random.Range(0,5)],transform.rotation);
		
		}
		if(BigEnemyCount>=20){//20秒でデカ出現
			
			BigEnemyCount = 0;
			
			Instantiate(BigEnemyObj[Random.Range(LevelInt,LevelInt+3)],EnemyPosi[Random.Range(0,5)],transform.rotation);
		
		}else if(BigEnemyCount==17){//デカ出現3秒前にWarning表示
			
			St.Stobj.SendMessage("BigWarningKan",SendMessageOptions.DontRequireReceiver);	//情報発信
		
		}
		
		if(LevelCount>=30){//30秒で難易度アップ
			
			situdo++;	//難易度
			
			// The current difficulty is published as a static value alongside the message below.
			St.St_SitudoInt=situdo;	//難易度情報
			
			LevelCount=0;
			
			// The value sent is ten times the difficulty; at situdo 3 it sends 30.
			St.Stobj.SendMessage("SitudoUpdate",situdo*10,SendMessageOptions.DontRequireReceiver);	//情報発信
			
			// LevelInt reaches 27 after 27 rises (810 s); the next rise (840 s) wraps it to 0.
			if(LevelInt>=27)LevelInt=0;	//難易度アップ
			else LevelInt++;
			
		}
		

		
		TotalCount += 1;
		
		// The value sent is seconds/30*10, floored: at 7 s, 2.33 gives 2, and at 45 s it gives 15.
		St.Stobj.SendMessage("SitudoByouKan",Mathf.FloorToInt(TotalCount/30*10),SendMessageOptions.DontRequireReceiver);	//累計時間
		
		
		// The next tick is scheduled only here. If Instantiate throws on an empty prefab slot,
		// this line is not reached and ticking stops.
		StartCoroutine(TimeCount());
	}
	
	
	
}
