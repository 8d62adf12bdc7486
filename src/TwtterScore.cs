/*
 * On click, builds a share message in the system language with St.St_ScoreInt and a page address.
 * The message is URL-escaped and put into the template.
 */
using UnityEngine;

[System.Serializable]
public class TwtterScore : MonoBehaviour {
	
	public void OnClick (){
		
		// string.Format puts the escaped text at {0}, so spaces and the newline come through
		// intact in the query.
		var hparam = "https://twitter.com/intent/tweet?&text={0}";
		
		string Word=null;
		
		if(Application.systemLanguage.ToString()=="Japanese") Word = string.Format(hparam, WWW.EscapeURL("カビ増殖中 Score : "+St.St_ScoreInt.ToString()+"\nhttp://moldgame.example/TheMoldIsGrowing/"));
		
		else if(Application.systemLanguage.ToString()=="Korean") Word = string.Format(hparam, WWW.EscapeURL("곰팡이 증식 중 Score : "+St.St_ScoreInt.ToString()+"\nhttp://moldgame.example/TheMoldIsGrowing/"));

		else if(Application.systemLanguage.ToString()=="Chinese") Word = string.Format(hparam, WWW.EscapeURL("细菌增殖中 Score : "+St.St_ScoreInt.ToString()+"\nhttp://moldgame.example/TheMoldIsGrowing/"));
		
		else Word = string.Format(hparam, WWW.EscapeURL("The mold is growing Score : "+St.St_ScoreInt.ToString()+"\nhttp://moldgame.example/TheMoldIsGrowing/"));
		
		
		// The finished URL is handed to the platform, which opens it outside the game.
		Application.OpenURL(Word);
		
	}
}
