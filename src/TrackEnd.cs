/*
 * Finish-line trigger: the player reaching it calls jiesuan(true) and kills all enemies, while a
 * monster or boss reaching it stops attacking.
 */
using UnityEngine;

public class TrackEnd : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            CenterFPU.Getinstance.jiesuan(true);
            CenterFPU.Getinstance.EnemyDeath();
        }
        else if (other.tag == "Enemy")
            other.GetComponent<MonsterAI>().CanATKState(false);
        else if (other.tag == "Boss")
            other.GetComponent<BossAI>().CanATKState(false);
    }
}
