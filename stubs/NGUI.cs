// Stand-in for NGUI: the widgets the game's scripts set. They hold what NGUI would draw; taps
// reach the game as NGUI's OnClick / OnPress messages through Host.Click and Host.Press.
using UnityEngine;

public class UIAtlas : MonoBehaviour {}

public class UIWidget : MonoBehaviour
{
	public Color color = new Color (1, 1, 1, 1);
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
}
