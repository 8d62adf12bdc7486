/*
 * Breakable chain. When a collider tagged damage enters, it spawns a particle effect, hides the
 * linked object, tells its parent to delete, plays the chain sound and disables its own collider.
 */
using UnityEngine;

[System.Serializable]
public class kusari : MonoBehaviour
{
	public AudioClip chain;
	public GameObject ik;
	public GameObject kusari_p;
	public GameObject kusari_particle;
	public kusari () {}
	public void OnTriggerEnter (UnityEngine.Collider other)
	{
		if ((other.tag == "damage"))
		{
			Instantiate(kusari_particle, kusari_p.transform.position, kusari_p.transform.rotation);
			this.ik.SetActiveRecursively(false);
			this.transform.parent.gameObject.SendMessage("delet", SendMessageOptions.DontRequireReceiver);
			St.Stobj.SendMessage("OneShotBgm", this.chain, SendMessageOptions.DontRequireReceiver);
			this.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Restores the hidden object and the collider, so the chain can break again.
	/// </summary>
	public void Ontrue ()
	{
		this.ik.SetActiveRecursively(true);
		this.collider.enabled = true;
	}
}
