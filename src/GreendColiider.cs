/*
 * A track trigger that maps its collidertype to a Show code on the GreenHandPanel: LeftMove 1,
 * RightMove 2, NormalAtk 3, Skill1 4, Skill2 5, monstercreate 6, End 7. The isfrist latch lets the
 * Player fire each collider only once. Skill1 is fired instead by objects tagged "effect", with no
 * latch.
 */
using UnityEngine;

public class GreendColiider : MonoBehaviour {

    public GreenHandPanel greenhandpanel;
    public enum Collidetype{LeftMove,RightMove,NormalAtk,Skill1,Skill2,End,monstercreate  }
    private bool isfrist;//只出现一次；
    public Collidetype collidertype;
    void OnTriggerEnter(Collider other)
    {
        // A Skill1 collider falls into the default case here, so the Player passing through it
        // does nothing.
        if (other.tag=="Player")
        {
            switch (collidertype)
            {
                case Collidetype.LeftMove :
                    if (!isfrist)
                    {
                        isfrist = true;
                        LeftMove();
                    }break;
                case Collidetype.RightMove :
                    if (!isfrist)
                    {
                        isfrist = true;
                        RightMove();
                    } break;
                case Collidetype.NormalAtk:
                    if (!isfrist)
                    {
                        isfrist = true;
                        normalatk();
                    } break;
                case Collidetype.Skill2:
                    if (!isfrist)
                    {
                        skill2();
                        isfrist = true; 
                    } break;
                case Collidetype.End:
                    if (!isfrist)
                    {
                        isfrist = true;
                        End();
                    } break;
                case Collidetype.monstercreate:
                    if (!isfrist)
                    {
                        isfrist = true;
                        monstercreate();
                    } break;
                default :break;
            }
        }
        else if (other.tag == "effect"&&collidertype==Collidetype.Skill1)
        {
            Skill1();
        }
    }

    void LeftMove()
    {
       greenhandpanel.Show(1);
    }
    void RightMove()
    {
        greenhandpanel.Show(2);
    }
    void normalatk()
    {
        greenhandpanel.Show(3);
    }
    void Skill1()
    {
        greenhandpanel.Show(4);
    }
    void skill2()
    {
        greenhandpanel.Show(5);
    }
    void End()
    {
        greenhandpanel.Show(7);
    }
    void monstercreate()
    {
        greenhandpanel.Show(6);
    }
}
