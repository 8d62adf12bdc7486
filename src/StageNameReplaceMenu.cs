/*
 * Appends a stage label, chosen by number, to the text already in TargetLabel, so calling it twice
 * appends twice.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class StageNameReplaceMenu : MonoBehaviour
{
  public UILabel TargetLabel;
  
  
  public virtual void Stage_replace( int No )
  {
    string[] m = new string[50];
    m[1] = "1-1";
    m[2] = "1-2";
    m[3] = "1-3";
    m[4] = "1-4";
    m[5] = "1-BOSS";
    m[6] = "2-1";
    m[7] = "2-2";
    m[8] = "2-3";
    m[9] = "2-4";
    m[10] = "2-BOSS";
    m[11] = "3-1";
    m[12] = "3-2";
    m[13] = "3-3";
    m[14] = "3-4";
    m[15] = "3-BOSS";
    m[16] = "4-1";
    m[17] = "4-2";
    m[18] = "4-3";
    m[19] = "4-4";
    m[20] = "4-BOSS";
	m[21] = "5-1";
    m[22] = "5-2";
    m[23] = "5-3";
    m[24] = "5-4";
    m[25] = "5-BOSS";
	
    // Valid numbers are 1 to 25, five per world, so 7 gives "2-2". An index of 0 or 26 to 49
    // appends nothing, because that slot is null. An index outside 0 to 49 throws.
    TargetLabel.text = TargetLabel.text + m[No];
  }
  
  
  public virtual void Main()
  {
  }
}
