using UnityEngine;

/// <summary>
/// An enemy's shot at the player. It flies along its direction; a shot of boss 5 or 8, which aim at
/// a lane, flies in the target lane at the target point's height. It hurts what has its target tag
/// when it meets it (or when Tirrger is called, as BossAI.Boss5AtkJuge does) and goes; it also goes
/// when its time ends. The shot needs a Rigidbody and a trigger collider.
/// </summary>
public class EffectAtk_Monster : MonoBehaviour {
    private string targettag;
    private int hurt;
    private bool ishit;

    public void Init(string targettag, Vector3 direction, float speed, int hurt, float lifetime, int monsterid, Vector2 target)
    {
        this.targettag = targettag;
        this.hurt = hurt;
        if (monsterid == 5 || monsterid == 8)
        {
            transform.position = new Vector3(target.x, target.y, transform.position.z);
        }
        GetComponent<Rigidbody>().velocity = direction * speed;
        Invoke("ZidanDestroy", lifetime);
    }

    /// <summary>
    /// args: target tag, direction, speed, hurt, lifetime, shooter id, target lane point
    /// </summary>
    public void Init(object[] args)
    {
        Init((string)args[0], (Vector3)args[1], (float)args[2], (int)args[3], (float)args[4], (int)args[5], (Vector2)args[6]);
    }

    void OnTriggerEnter(Collider other)
    {
        Tirrger(other.tag, other.gameObject);
    }

    public void Tirrger(string tag, GameObject other)
    {
        if (ishit || tag != targettag)
        {
            return;
        }
        if (tag == "Player")
        {
            CenterFPU.Getinstance.BeATK(hurt);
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
