/*
 * Moves a camera to a goal point and back. anStart records both points and turns off the follow
 * script. Update steps toward the goal, and Uturn waits TurnInterval seconds before sending Update
 * back. At the start point the camera snaps into place, following resumes and listeners are
 * notified.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraMoveTurn: MonoBehaviour{
	
	public GameObject CameraMoveTurnReturn;
	public GameObject Kamera;	
	public GameObject GoalObj;
	
	public SmoothFollow2D SmoothFollow2D;
	
	public float speed = 0.1f ;
	
	public float TurnInterval=3;
	
	private bool turnBoo;
	
	private Vector3 StartPosi;
	private Vector3 GoalPosi;
	
	private Vector3 dir;
	
	private float _speed;
	
	public void Start (){
		// The component stays off until anStart, so Update cannot move the camera before both
		// points are recorded.
		enabled=false;
	}
	
	public IEnumerator  anStart (){
		enabled=true;
		_speed=speed;
		
		StartPosi=Kamera.transform.position;
		GoalPosi=GoalObj.transform.position;
		
		// Following is off during the trip so the follow script does not pull the camera back each
		// frame.
		SmoothFollow2D.enabled=false;
		
		Destroy(GoalObj);
		
		yield return new WaitForSeconds(0.1f);
		
		St.Stobj.SendMessage("MoveStopKan",true,SendMessageOptions.DontRequireReceiver);	//情報発信
		
	}
	
	public void Update (){

		if(!turnBoo){
			
			dir=(GoalPosi-Kamera.transform.position).normalized;
			// Each step is speed units per frame, not per second, so how long the trip takes
			// depends on the frame rate.
			Kamera.transform.position=Kamera.transform.position + dir * speed;
			
			if(Vector3.Distance(GoalPosi,Kamera.transform.position) < 1.5f ){
				speed=0;		
				StartCoroutine(Uturn());
				enabled=false;
			}
		
		}else{
			
			dir=(StartPosi-Kamera.transform.position).normalized;
			Kamera.transform.position=Kamera.transform.position + dir * speed;

			// The camera snaps to StartPosi once it is within 0.3, so any overshoot from the last
			// step is discarded.
			if(Vector3.Distance(StartPosi,Kamera.transform.position) < 0.3f ){
				Kamera.transform.position=StartPosi;
				speed=0;
				
				SmoothFollow2D.enabled=true;
				
				St.Stobj.SendMessage("MoveStopKan",false,SendMessageOptions.DontRequireReceiver);	//情報発信
				
				CameraMoveTurnReturn.SendMessage("CameraMoveTurnReturnComp",SendMessageOptions.DontRequireReceiver);	//情報発信
				
				enabled=false;
			}
		
		}
	}
	
	public IEnumerator  Uturn (){
		
		//ひっくり返る前に"Warning"表示
		CameraMoveTurnReturn.SendMessage("CameraMoveTurnReturn",SendMessageOptions.DontRequireReceiver);	//情報発信
		
		yield return new WaitForSeconds(TurnInterval);//TurnInterval秒後に逆回転
		
		enabled=true;
		turnBoo=true;
		speed=_speed;
	}
}
