/*
 * Moves a bullet up 0.2 units every 0.02 s and destroys it when it enters a trigger tagged
 * TopCollider or Enemy.
 */
using UnityEngine;

public class Bullet1 : MonoBehaviour
{
    private float time_update = 0.02f;

    public void Update()
    {
        //時間を足していく
        time_update += Time.deltaTime;

        //もし0.02以上だったら
        if (time_update >= 0.02f)
        {
            //足された値から0.02引く
            time_update -= 0.02f;

            // At one step per 0.02 s this is about 10 units per second, when frames keep up.
            float y = transform.position.y + 0.2f;
            Vector3 v = transform.position;
            v.y = y;
            transform.position = v;

        }
    }

    //弾を受ける
    public void OnTriggerEnter(Collider other)
    {
        string hit_tag = other.tag;
        if (hit_tag == "TopCollider")
        {
            Destroy(gameObject);
        }
        else if (hit_tag == "Enemy")
        {
            Destroy(gameObject);
        }
    }
}
