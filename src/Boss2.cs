using UnityEngine;

/// <summary>
/// A boss part: a hit hands this part to the boss flag's BossHitKan.
/// </summary>
public class Boss2 : MonoBehaviour {
	public GameObject BossFlag;

	public void enemy_dead () {
		BossFlag.SendMessage("BossHitKan", gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
