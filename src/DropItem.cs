/*
 * A pickup that, when a collider tagged Player enters its trigger, parents its optional Effect to
 * that collider, passes its stored amount to CenterFPU according to its type string, plays a sound
 * and destroys itself. init must set the type and amount first; with no type set, no case matches.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {
    public GameObject Effect;

    private string Type;
    private int Num;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (Effect != null)
            {
                Effect.SetActive(true);
                Effect.transform.parent = other.transform;
                Effect.transform.localScale = Vector3.one;
                // The effect sits at local (0, 1, 1) on the player with unit scale.
                Effect.transform.localPosition = new Vector3(0, 1, 1);
            }
            // An unknown type gives no reward, but the pickup still plays its sound and is
            // destroyed.
            switch (Type)
            {
                case "gold":
                    CenterFPU.Getinstance.goldgetUpdate(Num, transform.position);
                    break;
                case "skill4":
                    CenterFPU.Getinstance.itemAdd(4, Num);
                    break;
                case "skill3":
                    CenterFPU.Getinstance.itemAdd(3, Num);
                    break;
                case "zuanshi":
                    CenterFPU.Getinstance.zuanshigetUpdate(Num, transform.position);
                    break;
                case "suipian":
                    CenterFPU.Getinstance.fragmentnumupdate(Num);
                    break;
            }
            Player.GetInstance().AudioPlay("chiwupin");
            Destroy(gameObject);
        }
    }
    public void init(string type, int num)
    {
        Type = type;
        Num = num;
    }
}
