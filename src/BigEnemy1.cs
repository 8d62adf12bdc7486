/*
 * Moves an enemy diagonally on a fixed 0.02-second step, spinning it as it goes. It bounces off
 * colliders named Right, Left, Top and Under and loses health to triggers tagged enemy_damage.
 * Start picks the initial direction and health. OnTriggerEnter flips the direction and spin that
 * Update applies on each step.
 */
using UnityEngine;
using System.Collections;

public class BigEnemy1 : MonoBehaviour
{
    public GameObject enemy;
    public float Hp = 1;		//hp
    public float moveX = 0.01f;
    public float moveY = 0.01f;
    public float roll = -1;

    private float time_update = 0.02f;

    public void Start()
    {
        // The integer overload of Random.Range excludes the maximum, so i is 0 to 3. Each value
        // picks one diagonal. With the default positive moveX, roll always takes the opposite sign
        // to moveX.
        int i = Random.Range(0, 4);
        if (i == 0)
        {
            moveY *= -1;
            moveX *= -1;
            roll = Mathf.Abs(roll);
        }
        else if (i == 1)
        {
            moveY *= 1;
            moveX *= 1;
            roll = -Mathf.Abs(roll);
        }
        else if(i == 2)
        {
            moveY *= 1;
            moveX *= -1;
            roll = Mathf.Abs(roll);
        }
        else if(i == 3)
        {
            moveY *= -1;
            moveX *= 1;
            roll = -Mathf.Abs(roll);
        }


        // Overwrites the inspector Hp, so its default of 1 is replaced at spawn.
        Hp = St.St_SitudoInt;
    }

    //弾を受ける
    public IEnumerator OnTriggerEnter(Collider other)
    {
        //衝突時の当たり判定
        string hit_name = other.gameObject.name;

        //myとotherの衝突判定
        if (hit_name == "Right")
        {
            // Flipping only the horizontal sign reverses the bounce off a side wall. Setting the
            // roll sign explicitly, rather than negating it, keeps the spin matched to the new
            // direction even if the wall is hit twice.
            moveX *= -1;
            roll = Mathf.Abs(roll);
            animation.Play("bound");
        }
        else if(hit_name == "Left")
        {
            moveX *= -1;
            roll = -Mathf.Abs(roll);
            animation.Play("bound");
        }
        else if (hit_name == "Top")
        {
            moveY *= -1;
            animation.Play("bound");
        }
        else if (hit_name == "Under")
        {
            moveY *= -1;
            animation.Play("bound");
        }

        //otherのタグ
        string hit_tag = other.gameObject.tag;


        //otherのタグがenemy_damageなら
        if (hit_tag == "enemy_damage")
        {
            // The object is destroyed only by a hit that arrives when Hp is already at or below
            // zero. Each earlier hit subtracts 0.2.
            if (Hp <= 0)
            {
                Destroy(gameObject);
            }
            else
            {
                Hp -= 0.2f;
                // Hides the renderer for 0.1 s so that the hit shows as a blink.
                enemy.renderer.enabled = false;
                yield return new WaitForSeconds(0.1f);
                enemy.renderer.enabled = true;
            }
        }
    }


    public void Update()
    {
        //時間を足していく
        time_update += Time.deltaTime;

        //もし0.02以上だったら
        if (time_update >= 0.02f)
        {
            //足された値から0.02引く
            time_update -= 0.02f;

            float x = transform.position.x + moveX;
            Vector3 v = transform.position;
            v.x = x;
            transform.position = v;

            float y = transform.position.y + moveY;
            Vector3 w = transform.position;
            w.y = y;
            transform.position = w;
            transform.Rotate(0, 0, roll);
        }
    }
}
