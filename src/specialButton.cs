/*
 * When clicked, sends "special" to the BossFlag object; if no receiver has that method, nothing
 * happens.
 */
using UnityEngine;

public class specialButton : MonoBehaviour {


	public GameObject BossFlag;
	
	public virtual void OnClick() {
		BossFlag.SendMessage("special"  ,SendMessageOptions.DontRequireReceiver);
	}
}
