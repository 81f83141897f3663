using UnityEngine;

/// <summary>
/// A shot (the car's bullets, the tutorial monster's shots). It flies along its direction, hurts the
/// first thing of its target's side it meets and goes; it also goes when its time ends. Target
/// "Enemy" is the enemy side: monsters and bosses (MonsterLife), obstacles that can be shot down
/// (Obstaclelife) and the tutorial monster; target "Player" is the player's car. The shot needs a
/// Rigidbody and a trigger collider.
/// </summary>
public class EffectATK : MonoBehaviour {
    private string targettag;
    private int hurt;
    private bool ishit;

    public void Init(string targettag, Vector3 direction, float speed, int hurt, float lifetime)
    {
        this.targettag = targettag;
        this.hurt = hurt;
        GetComponent<Rigidbody>().velocity = direction * speed;
        Invoke("ZidanDestroy", lifetime);
    }

    /// <summary>
    /// args: target tag, direction, speed, hurt, lifetime
    /// </summary>
    public void Init(object[] args)
    {
        Init((string)args[0], (Vector3)args[1], (float)args[2], (int)args[3], (float)args[4]);
    }

    void OnTriggerEnter(Collider other)
    {
        if (ishit)
        {
            return;
        }
        if (targettag == "Enemy")
        {
            if (other.tag == "Enemy" || other.tag == "Boss")
            {
                other.GetComponent<MonsterLife>().BeATK(hurt);
            }
            else if (other.tag == "obstacle")
            {
                // An obstacle without Obstaclelife cannot be shot down; it only stops the shot.
                if (other.GetComponent<Obstaclelife>() != null)
                {
                    other.GetComponent<Obstaclelife>().BeAtk(hurt);
                }
            }
            else if (other.tag == "MonsterGreenhand")
            {
                other.GetComponent<GreenHand_Monster>().BeAtk(hurt);
            }
            else
            {
                return;
            }
        }
        else if (targettag == "Player" && other.tag == "Player")
        {
            CenterFPU.Getinstance.BeATK(hurt);
        }
        else
        {
            return;
        }
        ishit = true;
        ZidanDestroy();
    }

    void ZidanDestroy()
    {
        CenterFPU.Getinstance.ZidanReduce(gameObject);
        Destroy(gameObject);
    }
}
