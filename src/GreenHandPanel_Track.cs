/*
 * Shows one in-race tip chosen by greentype. Start waits 1 s, or 4 s with Suipian shown when the
 * fragment tip is still pending, then runs init. init hides the panel if the matching Player flag
 * is already set; otherwise it shows ShowTip and pauses the game with Time.timeScale = 0.
 * CloseClick restores the time scale and, for the monster-kill tip, records operation 5. ShowTip1
 * and Resure swap to other tips, and ResureClick1 equips a fixed loadout and reloads scene "4".
 */
using UnityEngine;

public class GreenHandPanel_Track : MonoBehaviour {
  public enum GreenPaneltype{suipiantishi, monsterkilltishi, bosstishi }//碎片提示，boss前的击杀提示
    public GreenPaneltype greentype;
    public GameObject ShowTip;
    public GameObject Showtip1;
    public GameObject showtip3;
    public GameObject Suipian;
    void Start()
    {
        if (Player.GetInstance().IsSuipianTishi == false && greentype == GreenPaneltype.suipiantishi)
        {
            Suipian.SetActive(true);
            Invoke("init", 4);
        }
        else
        {
            Invoke("init", 1);
        }
        
    }
    void init()
    {
        Player player = Player.GetInstance();
        switch (greentype)
        {
                case GreenPaneltype.bosstishi:
                if (player.IsBossKillTishi)
                {
                   NGUITools.SetActive(gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(ShowTip, true);
                    Time.timeScale = 0f;
                    // This flag is set by ResureClick1, so the loadout 11/1/21 and operation 6
                    // apply after the player takes that path. Otherwise the track is made harder.
                    if (player.ISGreenHand_bossFrist)
                    {                        
                        player.carid = 11;
                        player.chaorenid = 1;
                        player.weaponid = 21;
                        player.GreenHandOperation(6);
                    }
                    else//假入场必须上个场景为击杀场景
                    {
                        // Invoke counts scaled time, and the line above set timeScale to 0, so
                        // TrackHardadjust runs 2 s after CloseClick restores the time scale.
                        Invoke("TrackHardadjust",2);
                    }
                }
                break;

            case GreenPaneltype.monsterkilltishi:
                if (player.IsMonstrKillTishi)
                {
                    NGUITools.SetActive(gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(ShowTip, true);
                    Time.timeScale = 0f;
                }
                break;

            case GreenPaneltype.suipiantishi:
                if (player.IsSuipianTishi)
                {
                    NGUITools.SetActive(gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(ShowTip, true);
                    Time.timeScale = 0f;
                    Suipian.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Passes 5 and 3 to CenterFPU's hp and attack setters for the current track.
    /// </summary>
    void TrackHardadjust()
    {
        CenterFPU.Getinstance.SetCurTrackHpPer(5f);
        CenterFPU.Getinstance.SetCurTrackAtkPer(3f);
    }
    /// <summary>
    /// Restores the time scale first, because init and the tip methods leave the game paused. The
    /// fragment tip records no operation here.
    /// </summary>
    public void CloseClick()
    {
        Time.timeScale = 1f;
        switch (greentype)
        {
            case GreenPaneltype.bosstishi:
                NGUITools.SetActive(ShowTip, false);
                break;

            case GreenPaneltype.monsterkilltishi:
                Player.GetInstance().GreenHandOperation(5);
                break;

            case GreenPaneltype.suipiantishi:
                break;
            default :break;
        }
        NGUITools.SetActive(gameObject,false);
    }
    /// <summary>
    /// Pauses and leaves only Showtip1 visible among the three tips.
    /// </summary>
    public void ShowTip1()
    {
        Time.timeScale = 0;
        NGUITools.SetActive(gameObject, true);
        NGUITools.SetActive(ShowTip, false);
        NGUITools.SetActive(Showtip1, true);
        NGUITools.SetActive(showtip3, false);
    }
    /// <summary>
    /// Pauses, leaves only showtip3 visible and plays the failure sound.
    /// </summary>
    public void Resure()
    {
        Time.timeScale = 0f;
        NGUITools.SetActive(gameObject, true);
        NGUITools.SetActive(ShowTip, false);
        NGUITools.SetActive(Showtip1, false);
        NGUITools.SetActive(showtip3, true);
        Player.GetInstance().AudioPlay("shibaijiesuan");
    }
    /// <summary>
    /// Sets loadout 15/5/25 and applies it with AttributeUpdate. It sets ISGreenHand_bossFrist,
    /// restores the time scale, which would otherwise carry into the new scene, and loads scene
    /// "4".
    /// </summary>
    public void ResureClick1()
    {
        Player player = Player.GetInstance();
        player.carid = 15;
        player.chaorenid = 5;
        player.weaponid = 25;
        player.AttributeUpdate();//角色添加装备
        player.ISGreenHand_bossFrist = true;
        Time.timeScale = 1f;
        Application.LoadLevel("4");
    }

    void TimeStop()
    {
        Time.timeScale = 0f;
    }
}
