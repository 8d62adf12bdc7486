/*
 * Drives a wandering enemy. Start picks one of four diagonal directions, sets hit points from
 * St.St_SitudoInt and reads the player's attack values from PlayerPrefs. Update then steps the
 * enemy diagonally and turns it on a 0.02 s tick. OnTriggerEnter bounces it off objects named
 * Right, Left, Top and Under and applies At on contact with tag enemy_damage, while SuperDamageKan
 * applies SuperAt. Both hand over to EnemyDeadKan, which either hides the renderer briefly or
 * drops coins, adds score and destroys the object. Objects whose name begins with Big get more hit
 * points, coins and score.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class enemy1 : MonoBehaviour
{
	public GameObject enemy;
	public float Hp;

	public float moveX;
	public float moveY;
	public float roll;

	private	float At;
	private	float SuperAt;

	private float time_update;

    public enemy1()
    {
        Hp = 1;
        moveX = 0.01f;
        moveY = 0.01f;
        roll = -1;
        time_update = 0.02f;
    }

	public void Start ()
	{
		// Random.Range with int arguments excludes the upper bound, so KakuritsuMove is 0 to 3,
		// one value per diagonal. The sign of roll is tied to moveX: negative x gets positive roll
		// and positive x gets negative roll, the same pairing OnTriggerEnter sets when bouncing.
		int KakuritsuMove = UnityEngine.Random.Range (0, 4);
		
		if (KakuritsuMove == 0) {
			moveY *= -1;
			moveX *= -1;
			roll = Mathf.Abs (roll);
		} else if (KakuritsuMove == 1) {
			moveY *= 1;
			moveX *= 1;
			roll = -Mathf.Abs (roll);
		} else if (KakuritsuMove == 2) {
			moveY *= 1;
			moveX *= -1;
			roll = Mathf.Abs (roll);
		} else if (KakuritsuMove == 3) {
			moveY *= -1;
			moveX *= 1;
			roll = -Mathf.Abs (roll);
		}
		// Substring needs a name of at least three characters. With St_SitudoInt at 50, a Big
		// enemy gets 500 hit points and any other gets 35.
		if (gameObject.name.Substring(0,3) == "Big") {
			Hp = St.St_SitudoInt * 10f;
		} else {
			Hp = St.St_SitudoInt * 0.7f;
		}
		
		// At is the damage per enemy_damage contact. Character 1 deals 20 percent more, so
		// ability0 of 5 gives 6. SuperAt is LevelUp0 in tenths, so level 5 gives 0.5.
		int CharaNo = PlayerPrefs.GetInt ("CharacterNo");
		if (CharaNo == 1) {
			At = PlayerPrefs.GetFloat ("ability0") * 1.2f;
		} else {
			At = PlayerPrefs.GetFloat ("ability0");
		}
		SuperAt = PlayerPrefs.GetInt ("LevelUp0") * 0.1f;
    }

	public IEnumerator EnemyDeadKan ()
	{
		if (Hp <= 0) {	
			// Destroy waits for the end of the frame, so a second hit in the same frame finds the
			// script off and drops nothing more.
			if (!enabled) yield break;
			enabled = false;
			// Each coin draws one of 40 entries from St.CoinKakuritu and uses that value as the
			// index into St.CoinObj, so values repeated in the table drop more often. A Big enemy
			// makes five draws and adds 30 score. Any other enemy makes one draw, adds 5 and also
			// sends EnemyDeadKan to St.Stobj. SendMessageOptions value 1 is DontRequireReceiver,
			// so a missing handler is ignored.
			if (gameObject.name.Substring(0,3) == "Big") {
				Instantiate (St.CoinObj[(int)St.CoinKakuritu[UnityEngine.Random.Range (0, 40)]], transform.position, transform.rotation);
				Instantiate (St.CoinObj[(int)St.CoinKakuritu[UnityEngine.Random.Range (0, 40)]], transform.position, transform.rotation);
				Instantiate (St.CoinObj[(int)St.CoinKakuritu[UnityEngine.Random.Range (0, 40)]], transform.position, transform.rotation);
				Instantiate (St.CoinObj[(int)St.CoinKakuritu[UnityEngine.Random.Range (0, 40)]], transform.position, transform.rotation);
				Instantiate (St.CoinObj[(int)St.CoinKakuritu[UnityEngine.Random.Range (0, 40)]], transform.position, transform.rotation);
	
				St.Stobj.SendMessage ("enemy_dead_eff", transform.position, (SendMessageOptions)1);

				St.St_ScoreInt = St.St_ScoreInt + 30;
				St.Stobj.SendMessage ("ScoreKan", St.St_ScoreInt, (SendMessageOptions)1);
			} else {
				Instantiate (St.CoinObj[(int)St.CoinKakuritu[UnityEngine.Random.Range (0, 40)]], transform.position, transform.rotation);

				St.Stobj.SendMessage ("enemy_dead_eff", transform.position, (SendMessageOptions)1);
				St.Stobj.SendMessage ("EnemyDeadKan", (SendMessageOptions)1);

				St.St_ScoreInt = St.St_ScoreInt + 5;
				St.Stobj.SendMessage ("ScoreKan", St.St_ScoreInt, (SendMessageOptions)1);
			}
			
			UnityEngine.Object.Destroy (gameObject);
		} else {
			// After a hit it survives, the renderer is hidden for 0.1 s of scaled time and then
			// shown again.
			enemy.renderer.enabled = false;
			yield return new WaitForSeconds (0.1f);
			enemy.renderer.enabled = true;
		}
	}

    public void SuperDamageKan()
    {
        Hp = Hp - SuperAt;
        StartCoroutine(EnemyDeadKan());
    }

    public void OnTriggerEnter(Collider other)
    {
        string otherName = other.gameObject.name;
        // Right flips the horizontal direction and forces positive roll, and Left forces negative
        // roll, so the turning keeps its pairing with moveX.
        if (otherName == "Right")
        {
            moveX *= -1;
            roll = Mathf.Abs(roll);
            animation.Play("bound");
        }

        else if (otherName == "Left")
        {
            moveX *= -1;
            roll = -Mathf.Abs(roll);
            animation.Play("bound");
        }


        else if (otherName == "Top")
        {
            // Vertical bounces flip only moveY and leave roll as it is.
            moveY *= -1;
            animation.Play("bound");
        }
        else if (otherName == "Under")
        {
            moveY *= -1;
            animation.Play("bound");
        }

        //-----------------------------------------攻撃----------------------------------
        string targetName = other.gameObject.tag;
        // Walls are matched by name and damage by tag, so a single contact can both bounce the
        // enemy and damage it.
        if (targetName == "enemy_damage")
        {
            Hp -= At;
            StartCoroutine(EnemyDeadKan());
        }
        //-------------------------------------------------------------------------------
    }

    public void Update()
    {
        // Starting time_update at 0.02 makes the first frame move at once. Subtracting keeps the
        // remainder, but only one step runs per frame. With 0.0333 s frames the counter grows by
        // about 0.0133 each frame and the enemy still moves once per frame. At 50 or more frames
        // per second the speed is 0.01 per 0.02 s, which is 0.5 units per second on each axis.
        time_update += Time.deltaTime;

        if (time_update >= 0.02f)
        {
            time_update -= 0.02f;

            float moveSX = transform.position.x + moveX;
            Vector3 moveS = transform.position;
            moveS.x = moveSX;
            transform.position = moveS;

            // Posy

            float moveSY = transform.position.y + moveY;
            Vector3 moveSy = transform.position;
            moveSy.y = moveSY;
            transform.position = moveSy;


            transform.Rotate(0, 0, roll);
        }
    }
}
