/*
 * UI press handler that sets both shared jump flags while the button is held and clears them on
 * release.
 */
using UnityEngine;

[System.Serializable]
public class jump_button : MonoBehaviour
{
	public jump_button () {}
	public void OnPress (bool EnterOn)
	{
		bool pressed = true;
		bool entered = EnterOn;
		if (entered == pressed)
		{
			St.jumpbutton = true;
			St.sora_jump = true;
		}
		else if (!entered)
		{
			St.jumpbutton = false;
			St.sora_jump = false;
		}
	}
}
