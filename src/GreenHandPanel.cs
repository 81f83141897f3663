/*
 * Runs a scripted tutorial: a trigger calls Show with a step code from 1 to 7, and most steps show
 * one hint, pause the game through CenterFPU and wait for the player's response. Steps 1 and 2 arm
 * StartMove and IsHand1 or IsHand2, so that Update polls FingerJuge until the player swipes in the
 * asked direction. Steps 3 to 5 freeze the monsters with GameState(true) and wait for the button
 * handlers Hand3 to Hand5, which hide the panel, resume the game and unfreeze the monsters. Step 6
 * brings out the wave of monsters 2 to 6 without pausing, and step 7 hands over to
 * CenterFPU.greenHandJiesuan. Start calls mainui.GameJieSu once when the panel starts.
 */
using UnityEngine;

public class GreenHandPanel : MonoBehaviour
{
    public GameObject hand1;
    public GameObject hand2;
    public GameObject hand3;
    public GameObject hand4;
    public GameObject hand5;//技能按钮
    public GameObject player;
    public GameObject monster1;
    //第一关怪物
    public GameObject monster2;
    public GameObject monster3;
    public GameObject monster4;
    public GameObject monster5;
    public GameObject monster6;
    //第三关怪物
    private Player player1;
    /// <summary>
    /// Targets passed to CarControl.Setpoint: p1 with false after a left swipe, p2 with true after
    /// a right swipe.
    /// </summary>
    public Vector3 p1;
    public Vector3 p2;
    /// <summary>
    /// StartMove gates FingerJuge in Update, and IsHand1 and IsHand2 choose which swipe direction
    /// ends the step. The swipe that completes a step clears both its own flag and StartMove.
    /// </summary>
    private bool StartMove;
    private bool IsHand1;
    private bool IsHand2;
    public FightSceneMainUI mainui;
    /// <summary>
    /// Screen x recorded when the mouse button goes down, compared with the x on release.
    /// </summary>
    private float Frist_X;//触屏的第一个点；
    void Start()
    {
        mainui.GameJieSu();
    }
    /// <summary>
    /// Re-arms swipe detection only: unlike Show(1) and Show(2), it neither shows a hint nor pauses
    /// the game.
    /// </summary>
    public void Hand1()
    {
        StartMove = true;
        IsHand1 = true;
    }
    public void Hand2()
    {
        StartMove = true;
        IsHand2 = true;
    }
    /// <summary>
    /// Ends the normal-attack step: resumes play and unfreezes monster1. It adds monster1 to
    /// CenterFPU again, since Show(3) already added it, then points the car at the monster's
    /// Playerpoint.
    /// </summary>
    public void Hand3()
    {
        CenterFPU.Getinstance.GameStop(false);
        monster1.GetComponent<GreenHand_Monster>().GameState(false);
        CenterFPU.Getinstance.enemyAdd(monster1);//添加怪物
        gameObject.SetActive(false);
        hand3.SetActive(false);
        player.GetComponent<CarControl>().Setenemypoint(monster1.GetComponent<GreenHand_Monster>().GetPlayerpoint());
    }
    /// <summary>
    /// Ends the first skill step: resumes play and unfreezes monsters 3 to 6, and monster2 only if
    /// the reference is not null. It then opens wudihudun on the car and closes it after 5 seconds.
    /// </summary>
    public void Hand4()
    {
        gameObject.SetActive(false);
        hand4.SetActive(false);
        CenterFPU.Getinstance.GameStop(false);
        if (monster2 != null)
        {
            monster2.GetComponent<GreenHand_Monster>().GameState(false);
        }
        monster3.GetComponent<GreenHand_Monster>().GameState(false);
        monster4.GetComponent<GreenHand_Monster>().GameState(false);
        monster5.GetComponent<GreenHand_Monster>().GameState(false);
        monster6.GetComponent<GreenHand_Monster>().GameState(false);
        player.GetComponent<CarControl>().wudihudunOpen();
        // Invoke finds the method by its name string, so renaming skill1finish makes this call do
        // nothing.
        Invoke("skill1finish",5f);
    }
    void skill1finish()
    {
        player.GetComponent<CarControl>().wudihudunClose();
    }
    /// <summary>
    /// Ends the final-skill step: resumes play, starts CenterFPU's final skill and plays its sound.
    /// </summary>
    public void Hand5()
    {
        gameObject.SetActive(false);
        hand5.SetActive(false);
        CenterFPU.Getinstance.GameStop(false);
        CenterFPU.Getinstance.StartFinalSkill();
        Player.GetInstance().AudioPlay("jiekejineng");
    }
    /// <summary>
    /// Activates monsters 2 to 6, lets each fire one projectile through StartATK and registers each
    /// one with CenterFPU. Unlike case 4, monster2 is used here without a null check.
    /// </summary>
    void monstercreate()
    {
        monster2.SetActive(true);
        monster3.SetActive(true);
        monster4.SetActive(true);
        monster5.SetActive(true);
        monster6.SetActive(true);
        monster2.GetComponent<GreenHand_Monster>().StartATK();
        monster3.GetComponent<GreenHand_Monster>().StartATK();
        monster4.GetComponent<GreenHand_Monster>().StartATK();
        monster5.GetComponent<GreenHand_Monster>().StartATK();
        monster6.GetComponent<GreenHand_Monster>().StartATK();
        CenterFPU.Getinstance.enemyAdd(monster2);
        CenterFPU.Getinstance.enemyAdd(monster3);
        CenterFPU.Getinstance.enemyAdd(monster4);
        CenterFPU.Getinstance.enemyAdd(monster5);
        CenterFPU.Getinstance.enemyAdd(monster6);
    }
    void End()
    {
        CenterFPU.Getinstance.greenHandJiesuan();
    }
    /// <summary>
    /// Step codes: 1 and 2 are the swipe hints, 3 is normal attack, 4 and 5 are the two skills, 6
    /// spawns the wave and 7 ends. Any other value does nothing.
    /// </summary>
    public void Show(int type)
    {
        switch (type)
        {
            case 1:
                gameObject.SetActive(true);
                hand1.SetActive(true);
                CenterFPU.Getinstance.GameStop(true, "stop");
                StartMove = true;
                IsHand1 = true;
                break;
            case 2:
                gameObject.SetActive(true);
                hand2.SetActive(true);
                CenterFPU.Getinstance.GameStop(true, "stop");
                StartMove = true;
                IsHand2 = true;
                break;
            case 3:
                // monster1 is registered and frozen before it is made visible, so it cannot move
                // while the hint is up.
                CenterFPU.Getinstance.enemyAdd(monster1);
                gameObject.SetActive(true);
                hand3.SetActive(true);
                monster1.GetComponent<GreenHand_Monster>().GameState(true);
                monster1.SetActive(true);
                CenterFPU.Getinstance.GameStop(true, "stop");
                break;
            case 4:
                gameObject.SetActive(true);
                hand4.SetActive(true);
                CenterFPU.Getinstance.GameStop(true, "stop");
                if (monster2 != null)
                {
                    monster2.GetComponent<GreenHand_Monster>().GameState(true);
                }
                monster3.GetComponent<GreenHand_Monster>().GameState(true);
                monster4.GetComponent<GreenHand_Monster>().GameState(true);
                monster5.GetComponent<GreenHand_Monster>().GameState(true);
                monster6.GetComponent<GreenHand_Monster>().GameState(true);
                break;
            case 5:
                // Registers monster2 first, then freezes monsters 2 to 6 as in case 4, but shows
                // hand5 instead.
                CenterFPU.Getinstance.enemyAdd(monster2);
                gameObject.SetActive(true);
                hand5.SetActive(true);
                if (monster2 != null)
                {
                    monster2.GetComponent<GreenHand_Monster>().GameState(true);
                }
                monster3.GetComponent<GreenHand_Monster>().GameState(true);
                monster4.GetComponent<GreenHand_Monster>().GameState(true);
                monster5.GetComponent<GreenHand_Monster>().GameState(true);
                monster6.GetComponent<GreenHand_Monster>().GameState(true);
                CenterFPU.Getinstance.GameStop(true, "stop");
                break;
            // Codes 6 and 7 neither show the panel nor pause the game.
            case 6:
                monstercreate();
                break;
            case 7:
                End();
                break;
            default: break;
        }
    }

    void Update()
    {
        if (StartMove)
        {
            FingerJuge();
        }
    }

    //手指滑动状态判断
    private void FingerJuge()
    {
        // Example: a press at x=600 and a release at x=200 gives 600 > 200, a left swipe, and it
        // finishes only if IsHand1 is set. Equal x counts as a right swipe. A release in the wrong
        // direction changes nothing and detection keeps waiting.
        if (Input.GetMouseButtonDown(0))
        {
            Frist_X = Input.mousePosition.x;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (Frist_X > Input.mousePosition.x)
            {
                //向左的滑动；
                if (IsHand1)
                {
                    gameObject.SetActive(false);
                    hand1.SetActive(false);
                    CenterFPU.Getinstance.GameStop(false);
                    player.GetComponent<CarControl>().Setpoint(p1, false);
                    IsHand1 = false;
                    StartMove = false;
                }
            }
            else
            {
                //向右滑动
                if (IsHand2)
                {
                    gameObject.SetActive(false);
                    hand2.SetActive(false);
                    CenterFPU.Getinstance.GameStop(false);
                    player.GetComponent<CarControl>().Setpoint(p2, true);
                    IsHand2 = false;
                    StartMove = false;
                }
            }
        }
    }
}
