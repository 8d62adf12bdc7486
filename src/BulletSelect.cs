/*
 * At Start, chooses one of 27 bullet prefabs from the saved LevelUp0 level and sends it to the
 * player through the BulletSetKan message. It then destroys itself, so the choice happens once per
 * scene load.
 */
using UnityEngine;

public class BulletSelect : MonoBehaviour
{
   public GameObject player;
   public GameObject BullEff1;
   public GameObject BullEff2;
   public GameObject BullEff3;
   public GameObject BullEff4;
   public GameObject BullEff5;
   public GameObject BullEff6;
   public GameObject BullEff7;
   public GameObject BullEff8;
   public GameObject BullEff9;
   public GameObject BullEff10;
   public GameObject BullEff11;
   public GameObject BullEff12;
   public GameObject BullEff13;
   public GameObject BullEff14;
   public GameObject BullEff15;
   public GameObject BullEff16;
   public GameObject BullEff17;
   public GameObject BullEff18;
   public GameObject BullEff19;
   public GameObject BullEff20;
   public GameObject BullEff21;
   public GameObject BullEff22;
   public GameObject BullEff23;
   public GameObject BullEff24;
   public GameObject BullEff25;
   public GameObject BullEff26;
   public GameObject BullEff27;


   private GameObject Bullet;
   /// <summary>
   /// Has 28 slots so that the saved level indexes directly. Slot 0 is never filled.
   /// </summary>
   private GameObject[] BullArr = new GameObject[28];
   public void Start()
   {
      BullArr[1] = this.BullEff1;
      BullArr[2] = this.BullEff2;
      BullArr[3] = this.BullEff3;
      BullArr[4] = this.BullEff4;
      BullArr[5] = this.BullEff5;
      BullArr[6] = this.BullEff6;
      BullArr[7] = this.BullEff7;
      BullArr[8] = this.BullEff8;
      BullArr[9] = this.BullEff9;
      BullArr[10] = this.BullEff10;
      BullArr[11] = this.BullEff11;
      BullArr[12] = this.BullEff12;
      BullArr[13] = this.BullEff13;
      BullArr[14] = this.BullEff14;
      BullArr[15] = this.BullEff15;
      BullArr[16] = this.BullEff16;
      BullArr[17] = this.BullEff17;
      BullArr[18] = this.BullEff18;
      BullArr[19] = this.BullEff19;
      BullArr[20] = this.BullEff20;
      BullArr[21] = this.BullEff21;
      BullArr[22] = this.BullEff22;
      BullArr[23] = this.BullEff23;
      BullArr[24] = this.BullEff24;
      BullArr[25] = this.BullEff25;
      BullArr[26] = this.BullEff26;
      BullArr[27] = this.BullEff27;

      // Any level above 27 uses the last prefab, so level 40 selects BullEff27.
      if (PlayerPrefs.GetInt("LevelUp0") <= 27)
      {
         Bullet = BullArr[PlayerPrefs.GetInt("LevelUp0")];
      }
      else
      {
         Bullet = BullArr[27];
      }
      // DontRequireReceiver means no error is raised if the player has no BulletSetKan handler.
      player.SendMessage("BulletSetKan", Bullet, SendMessageOptions.DontRequireReceiver);
      Destroy(gameObject);

   }
}
