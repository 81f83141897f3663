/*
 * A trigger volume that, when a collider tagged Enemy or Boss enters, passes its serialized CanATK
 * flag to that object's MonsterAI or BossAI. Only Enemy entries log the result.
 */
using UnityEngine;

public class MonsterATKState : MonoBehaviour
{
    [SerializeField]
    private bool CanATK;//技能攻击状态

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<MonsterAI>().CanATKState(CanATK);
            if (CanATK)
            {
                Debug.Log("怪物可以攻击");
            }
            else
            {
                Debug.Log("怪物不可以攻击");
            }
        }
        else if (other.tag == "Boss")
        {
            other.GetComponent<BossAI>().CanATKState(CanATK);
        }
    }
}
