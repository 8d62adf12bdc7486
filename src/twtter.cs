/*
 * Opens a Twitter share page. The message is chosen by system language with English as the
 * fallback, then URL-escaped and placed into the text parameter of the intent address, and
 * Application.OpenURL hands the result to the platform.
 */
using System;
using UnityEngine;

[Serializable]
public class twtter : MonoBehaviour
{
	public void OnClick()
	{
		String ShareUrl = "https://twitter.com/intent/tweet?&text={0}";
		String url;
		if ((Application.systemLanguage).ToString () == "Japanese") {
			// EscapeURL encodes spaces and non-ASCII text, so the message stays intact as a query
			// value.
			url = string.Format(ShareUrl, WWW.EscapeURL("カビ増殖中 http://moldgame.example/TheMoldIsGrowing/"));

		} else if ((Application.systemLanguage).ToString () == "Korean") {
			url = string.Format(ShareUrl, WWW.EscapeURL("곰팡이 증식 중 http://moldgame.example/TheMoldIsGrowing/"));

		} else if ((Application.systemLanguage).ToString () == "Chinese") {
			url = string.Format(ShareUrl, WWW.EscapeURL("细菌增殖中 http://moldgame.example/TheMoldIsGrowing/"));
		} else {
			url = string.Format(ShareUrl, WWW.EscapeURL("The mold is growing http://moldgame.example/TheMoldIsGrowing/"));
		}
		Application.OpenURL(url);
	}
}
