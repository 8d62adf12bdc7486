/*
 * Runs the stage's NGUI screen. Start localizes the result labels by system language, starts the
 * opening sequence and tells St.Stobj which stage is loaded. The other methods are entry points,
 * reached through SendMessage or buttons, for the humidity display, warning, gold and score
 * labels, pause, game over and results. Game state lives in St's static fields, and requests go to
 * St.Stobj with DontRequireReceiver. gameover_comp2 saves play count, gold and best scores to
 * PlayerPrefs before showing results, and every exit button goes through loading_exit.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class status_ngui_manager : MonoBehaviour
{

	public UIAtlas stage_interface;
	public UISprite SitudoImg;
	public GameObject SitudoObj,
		BigWarningObj,
		TimeManagerObj;
	public UILabel GoldUILabel,
		ScoreUILAbel;
	public UILabel GoldInt,
		PlayCount,
		Score,
		Situdo,
		TodayScore,
		TotalScore,
		GoldIntLabel,
		PlayCountLabel,
		ScoreLabel,
		SitudoLabel,
		TodayScoreLabel,
		TotalScoreLabel;
	public GameObject FlashAlpha,
		fadein,
		fadeout,
		poause_now,
		gameover,
		sns_button,
		menu_button,
		gamecomp,
		loading_ani,
		block_collider;
	public GameObject ani_start,
		ani_goal,
		start,
		TopLeftGui,
		TopRightGui;
	public IEnumerator Start ()
	{
		// Korean and Chinese leave SitudoImg's sprite as it was set in the scene, and any language
		// not matched uses the English texts.
		if ((Application.systemLanguage).ToString () == "Japanese") {
			SitudoImg.spriteName = "Situdo_ja";
			GoldIntLabel.text = "ゴールド獲得";
			PlayCountLabel.text = "プレイ回数";
			ScoreLabel.text = "スコア";
			SitudoLabel.text = "湿度";
			TodayScoreLabel.text = "今日の最高スコア";
			TotalScoreLabel.text = "最高スコア";
			
		} else if ((Application.systemLanguage).ToString () == "Korean") {
			GoldIntLabel.text = "획득한 골드";
			PlayCountLabel.text = "플레이 횟수";
			ScoreLabel.text = "점수";
			SitudoLabel.text = "습도";
			TodayScoreLabel.text = "오늘의 최고 점수";
			TotalScoreLabel.text = "최고 점수";
			
		} else if ((Application.systemLanguage).ToString () == "Chinese") {
			GoldIntLabel.text = "获得的金子";
			PlayCountLabel.text = "游戏次数";
			ScoreLabel.text = "得分";
			SitudoLabel.text = "湿度";
			TodayScoreLabel.text = "今日最高得分";
			TotalScoreLabel.text = "最高得分";
		} else {
			SitudoImg.spriteName = "Situdo_eu";
			GoldIntLabel.text = "Earned gold";
			PlayCountLabel.text = "The number of plays";
			ScoreLabel.text = "Score";
			SitudoLabel.text = "Humidity";
			TodayScoreLabel.text = "Today’s highest score";
			TotalScoreLabel.text = "highest score";
		}
		
		StartCoroutine (GameStart_on2 ());
		// The scene name must be a whole number such as "3", or int.Parse throws. The same rule
		// applies in nextstage_button2.
		St.Stobj.SendMessage ("Stage_replace", RuntimeServices.UnboxInt32 (int.Parse (Application.loadedLevelName)), (SendMessageOptions)1);
		
		// SitudoObj is hidden 0.1 s after start, and SitudoUpdate shows it again for 2 s at a
		// time.
		yield return new WaitForSeconds (0.1f);
		SitudoObj.SetActiveRecursively (false);
	}
	
	public IEnumerator SitudoUpdate (int str)
	{
		SitudoObj.SetActiveRecursively (true);
		
		yield return new WaitForSeconds (2.0f);
		
		SitudoObj.SetActiveRecursively (false);
	}
	
	public void SitudoByouKan (int str)
	{
		St.Stobj.SendMessage ("collar_font_R", RuntimeServices.UnboxInt32 (str), (SendMessageOptions)1);
		// St_SitudoNow keeps the value that gameover_comp2 later prints with a percent sign, so 60
		// shows as "60%".
		St.St_SitudoNow = str;
	}
	
	public IEnumerator BigWarningKan ()
	{
		St.Stobj.SendMessage ("BigEnemiKan", (SendMessageOptions)1);
		
		BigWarningObj.SetActiveRecursively (true);
		yield return new WaitForSeconds (2.5f);
		BigWarningObj.SetActiveRecursively (false);
	}
	
	public void GoldKan (float G)
	{
		// The value is floored rather than rounded, so 12.7 gold shows as 12.
		GoldUILabel.text = Mathf.FloorToInt (G).ToString ();
	}
	
	public void ScoreKan (float S)
	{
		ScoreUILAbel.text = S.ToString ();
	}
	
	public void FlashAlphaKan ()
	{
		FlashAlpha.SetActiveRecursively (true);
	}
	
	public void pause_on2 ()
	{
		St.Stobj.SendMessage ("bgm_on1", (SendMessageOptions)1);
		
		poause_now.SetActiveRecursively (true);
		
		// Any exception from the ad hide call is swallowed, so pausing still reaches the
		// time-scale step.
		try {
			AdMobManager.instance.hide ();
		} catch (Exception) {
		}
		
		// With timeScale at 0, WaitForSeconds coroutines such as the enemy hit flash and the start
		// sequence stop. pause_off2 sets timeScale back to 1 before its own wait, which lets that
		// wait finish.
		Time.timeScale = (float)0;
	}
	
	public IEnumerator pause_off2 ()
	{
		St.Stobj.SendMessage ("bgm_off1", (SendMessageOptions)1);
		
		poause_now.SetActiveRecursively (false);
		Time.timeScale = (float)1;
		
		yield return new WaitForSeconds (0.5f);
	}
	
	public void OnApplicationPause (bool pause)
	{
		// Only going to the background pauses the game. Returning does not unpause it, so it stays
		// paused until pause_off2 runs.
		if (pause) {
			pause_on2 ();
		}
	}
	
	public IEnumerator GameStart_on2 ()
	{
		ani_start.SetActiveRecursively (true);
		
		// Movement is held for the first 2 s, then ani_start stays another 3 s before it is
		// destroyed.
		St.Stobj.SendMessage ("MoveStopKan", true, (SendMessageOptions)1);
		yield return new WaitForSeconds ((float)2);
		
		St.Stobj.SendMessage ("MoveStopKan", false, (SendMessageOptions)1);
		yield return new WaitForSeconds ((float)3);
		
		UnityEngine.Object.Destroy (ani_start);
	}
	
	public IEnumerator gameover_comp2 ()
	{
		St._kamera.SendMessage ("wigglee", (SendMessageOptions)1);
		yield return new WaitForSeconds ((float)3);
		
		// Each call adds one more play and this run's gold on top of the stored values, and
		// BestScore only ever rises.
		PlayerPrefs.SetInt ("PlayCount", PlayerPrefs.GetInt ("PlayCount") + 1);
		PlayerPrefs.SetInt ("TotalGold", (int)(PlayerPrefs.GetInt ("TotalGold") + St.St_GoldInt));
		if (PlayerPrefs.GetInt ("BestScore") < St.St_ScoreInt) {
			PlayerPrefs.SetInt ("BestScore", (int)St.St_ScoreInt);
		}
		
		// ToDayScore0 holds the day as yyyyMMdd. On a new day ToDayScore1 restarts at this run's
		// score even if it is lower, so 80 replaces a previous day's 200. On the same day it keeps
		// the higher of the two.
		if (PlayerPrefs.GetString ("ToDayScore0") != DateTime.Now.ToString (@"yyyyMMdd")) {
			PlayerPrefs.SetString ("ToDayScore0", DateTime.Now.ToString (@"yyyyMMdd"));
			PlayerPrefs.SetInt ("ToDayScore1", (int)St.St_ScoreInt);
		} else {
			if (PlayerPrefs.GetInt ("ToDayScore1") < St.St_ScoreInt) {
				PlayerPrefs.SetInt ("ToDayScore1", (int)St.St_ScoreInt);
			}
		}
		
		GoldInt.text = St.St_GoldInt.ToString ();
		Score.text = St.St_ScoreInt.ToString ();
		Situdo.text = (RuntimeServices.op_Addition (St.St_SitudoNow, "%"))as string;
		PlayCount.text = PlayerPrefs.GetInt ("PlayCount").ToString ();
		TodayScore.text = PlayerPrefs.GetInt ("ToDayScore1").ToString ();
		TotalScore.text = PlayerPrefs.GetInt ("BestScore").ToString ();
		
		St.Stobj.SendMessage ("GoalBgm1", (SendMessageOptions)1);
		
		yield return new WaitForSeconds ((float)1);
		
		
		// After one more second the results panel and its buttons replace the timer and the top
		// HUD.
		gamecomp.SetActiveRecursively (true);
		TimeManagerObj.SetActiveRecursively (false);
		TopLeftGui.SetActiveRecursively (false);
		TopRightGui.SetActiveRecursively (false);
		menu_button.SetActiveRecursively (true);
		sns_button.SetActiveRecursively (true);
		fadein.SetActiveRecursively (false);
	}
	
	public void menu_button2 ()
	{
		loading_exit ("menu");
	}
	
	public void repeat_button2 ()
	{
		loading_exit (Application.loadedLevelName);
	}
	
	public void nextstage_button2 ()
	{
		// The next stage is the current scene number plus one, so "3" loads "4".
		loading_exit ((int.Parse (Application.loadedLevelName) + 1).ToString ());
	}
	
	void loading_exit (string str)
	{
		// Panels and the player are switched off and block_collider is switched on before the
		// scene name is sent to St.Stobj as loading_start.
		poause_now.SetActiveRecursively (false);
		gameover.SetActiveRecursively (false);
		gamecomp.SetActiveRecursively (false);
		St._player.SetActiveRecursively (false);
		
		block_collider.SetActiveRecursively (true);
		St.Stobj.SendMessage ("loading_start", str, (SendMessageOptions)1);
	}
	
	public void gameover_on2 ()
	{
		// St.gameovera is set before the panel is shown.
		St.gameovera = true;
		gameover.SetActiveRecursively (true);
	}
}
