/*
 * Drives fourteen popup panels, each paired with a TweenScale that animates it open and closed.
 * ShowLiBao activates panel N and plays its tween forward. Hide plays the tween of the first
 * active panel backward and registers hidelibao to deactivate that panel when the reverse ends.
 * Get grants the bundle for a given number through LiBaoCenter and Player and then closes the
 * panel. The libaoNBuy methods only send an order code to the current Android activity. Hide and
 * hidelibao assume at most one panel is open, since each acts only on the first active panel in
 * order 1 to 14.
 */
using UnityEngine;

public class LiBaoPanel : MonoBehaviour {
	/// <summary>
	/// Panels numbered 1 to 14; the number passed to ShowLiBao and Get selects the panel with the
	/// same suffix. All must be assigned in the Inspector, since Hide and hidelibao read
	/// activeInHierarchy on every panel up to the open one, and an unassigned reference there
	/// throws.
	/// </summary>
	public GameObject libao1, libao2, libao3, libao4, libao5, libao6, libao7,libao8, libao9, libao10, libao11, libao12, libao13, libao14;

	/// <summary>
	/// Scale tweens paired by suffix with the panels above, so libaoN_TS opens and closes libaoN.
	/// </summary>
	public TweenScale libao1_TS, libao2_TS, libao3_TS, libao4_TS, libao5_TS, libao6_TS, libao7_TS, libao8_TS, libao9_TS, libao10_TS, libao11_TS, libao12_TS, libao13_TS, libao14_TS;

    public void ShowLiBao(int type)
    {
        // Numbers outside 1 to 14 fall to default and open nothing, though the click sound at the
        // end still plays.
        switch (type)
        {
            case 1:
                libao1.SetActive(true);
                // Clearing onFinished first matters because Hide attaches hidelibao to this same
                // tween. If that callback stayed, it would fire when the forward play ends and
                // deactivate the panel as soon as it finished opening.
                libao1_TS.onFinished.Clear();
                // Play(true) runs the tween forward, from its start scale to its end scale.
                libao1_TS.Play(true);
                break;
            case 2:
                libao2.SetActive(true);
                libao2_TS.onFinished.Clear();
                libao2_TS.Play(true);
                break;
            case 3:
                libao3.SetActive(true);
                libao3_TS.onFinished.Clear();
                libao3_TS.Play(true);
                break;
            case 4:
                libao4.SetActive(true);
                libao4_TS.onFinished.Clear();
                libao4_TS.Play(true);
                break;
            case 5:
                libao5.SetActive(true);
                libao5_TS.onFinished.Clear();
                libao5_TS.Play(true);
                break;
            case 6:
                libao6.SetActive(true);
                libao6_TS.onFinished.Clear();
                libao6_TS.Play(true);
                break;
            case 7:
                libao7.SetActive(true);
                libao7_TS.onFinished.Clear();
                libao7_TS.Play(true);
                break;
            case 8:
                libao8.SetActive(true);
                libao8_TS.onFinished.Clear();
                libao8_TS.Play(true);
                break;
            case 9:
                libao9.SetActive(true);
                libao9_TS.onFinished.Clear();
                libao9_TS.Play(true);
                break;
            case 10:
                libao10.SetActive(true);
                libao10_TS.onFinished.Clear();
                libao10_TS.Play(true);
                break;
            case 11:
                libao11.SetActive(true);
                libao11_TS.onFinished.Clear();
                libao11_TS.Play(true);
                break;
            case 12:
                libao12.SetActive(true);
                libao12_TS.onFinished.Clear();
                libao12_TS.Play(true);
                break;
            case 13:
                libao13.SetActive(true);
                libao13_TS.onFinished.Clear();
                libao13_TS.Play(true);
                break;
            case 14:
                libao14.SetActive(true);
                libao14_TS.onFinished.Clear();
                libao14_TS.Play(true);
                break;
            default:
                break;
        }
        Player.GetInstance().AudioPlay("dianjianniu");
    }

	//领取礼包
	public void Get(int type)
    {
        // Each number grants a fixed bundle; for example, 3 adds 60 through ZuanshiAdd, 30000
        // through GoldAdd, and two each of items 3 and 4. Numbers outside 1 to 14 grant nothing
        // and leave the panel open, but still play the sound.
        switch (type)
        {
            case 1:
                LiBaoCenter.Getinstance.ZuanshiAdd(10);
                LiBaoCenter.Getinstance.GoldAdd(1000);
                Player.GetInstance().LibaoBuy(1);//购买狗蛋一号
                // Cases 1 to 3 are the only ones that report the purchase through LibaoBuy and
                // then open ShowShoppanel(3). They call Hide first, so this panel's reverse tween
                // has already started when the shop panel is requested.
                Hide();
                LiBaoCenter.Getinstance.ShowShoppanel(3);
                break;
            case 2:
                LiBaoCenter.Getinstance.ZuanshiAdd(10);
                LiBaoCenter.Getinstance.GoldAdd(10000);
                LiBaoCenter.Getinstance.ItemAdd(3, 1);
                LiBaoCenter.Getinstance.ItemAdd(4, 1);
                Player.GetInstance().LibaoBuy(2);//购买狗蛋二号
                Hide();
                LiBaoCenter.Getinstance.ShowShoppanel(3);
                break;
            case 3:
                LiBaoCenter.Getinstance.ZuanshiAdd(60);
                LiBaoCenter.Getinstance.GoldAdd(30000);
                LiBaoCenter.Getinstance.ItemAdd(3,2);
                LiBaoCenter.Getinstance.ItemAdd(4, 2);
                Player.GetInstance().LibaoBuy(3);//购买狗蛋三号
                Hide();
                LiBaoCenter.Getinstance.ShowShoppanel(3);
                break;
            case 4:
                // Cases 4 to 7 all do the same thing. EquipUnlock takes no argument, so the panel
                // number never reaches it.
                LiBaoCenter.Getinstance.EquipUnlock();
                Hide();
                break;
            case 5:
                LiBaoCenter.Getinstance.EquipUnlock();
                Hide();
                break;
            case 6:
                LiBaoCenter.Getinstance.EquipUnlock();
                Hide();
                break;
            case 7:
                LiBaoCenter.Getinstance.EquipUnlock();
                Hide();
                break;
            case 8:
                LiBaoCenter.Getinstance.ZuanshiAdd(60);
                Hide();
                break;
            case 9:
                LiBaoCenter.Getinstance.ZuanshiAdd(120);
                Hide();
                break;
            case 10:
                LiBaoCenter.Getinstance.ZuanshiAdd(400);
                Hide();
                break;
            case 11:
                // UpMax takes no argument either, so case 11 grants whatever that call does, with
                // no amount chosen here.
                LiBaoCenter.Getinstance.UpMax();
                Hide();
                break;
            case 12:
                LiBaoCenter.Getinstance.ZuanshiAdd(38);
                LiBaoCenter.Getinstance.GoldAdd(38888);
                LiBaoCenter.Getinstance.ItemAdd(3, 10);
                Hide();
                break;
            case 13:
                LiBaoCenter.Getinstance.ZuanshiAdd(88);
                LiBaoCenter.Getinstance.GoldAdd(88888);
                LiBaoCenter.Getinstance.ItemAdd(4, 20);
                Hide();
                break;
            case 14:
                LiBaoCenter.Getinstance.ZuanshiAdd(128);
                LiBaoCenter.Getinstance.GoldAdd(188888);
                LiBaoCenter.Getinstance.ItemAdd(3, 20);
                LiBaoCenter.Getinstance.ItemAdd(4, 20);
                Hide();
                break;
            default:
                break;
        }
        Player.GetInstance().AudioPlay("dianjianniu");
    }

	//关闭
	public void Hide()
    {
        Player.GetInstance().AudioPlay("dianjianniu");
        // Only the first active panel in order 1 to 14 is closed, and if none is active nothing
        // happens beyond the sound. The panel is not deactivated here; Play(false) runs its tween
        // back toward the start scale, and hidelibao deactivates it when that reverse play ends.
        if (libao1.activeInHierarchy)
        {
            // SetOnFinished replaces the callbacks already on this tween, so calling Hide again
            // leaves a single hidelibao registered instead of stacking copies.
            libao1_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao1_TS.Play(false);
        }
        else if (libao2.activeInHierarchy)
        {
            libao2_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao2_TS.Play(false);
        }
        else if (libao3.activeInHierarchy)
        {
            libao3_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao3_TS.Play(false);
        }
        else if (libao4.activeInHierarchy)
        {
            libao4_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao4_TS.Play(false);
        }
        else if (libao5.activeInHierarchy)
        {
            libao5_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao5_TS.Play(false);
        }
        else if (libao6.activeInHierarchy)
        {
            libao6_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao6_TS.Play(false);
        }
        else if (libao7.activeInHierarchy)
        {
            libao7_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao7_TS.Play(false);
        }
        else if (libao8.activeInHierarchy)
        {
            libao8_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao8_TS.Play(false);
        }
        else if (libao9.activeInHierarchy)
        {
            libao9_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao9_TS.Play(false);
        }
        else if (libao10.activeInHierarchy)
        {
            libao10_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao10_TS.Play(false);
        }
        else if (libao11.activeInHierarchy)
        {
            libao11_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao11_TS.Play(false);
        }
        else if (libao12.activeInHierarchy)
        {
            libao12_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao12_TS.Play(false);
        }
        else if (libao13.activeInHierarchy)
        {
            libao13_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao13_TS.Play(false);
        }
        else if (libao14.activeInHierarchy)
        {
            libao14_TS.SetOnFinished(new EventDelegate.Callback(hidelibao));
            libao14_TS.Play(false);
        }
    }

	/// <summary>
	/// Runs when a reverse tween ends and deactivates the first active panel. It uses the same 1 to
	/// 14 order as Hide, so with one panel open it closes the same panel whose tween just finished.
	/// </summary>
	private void hidelibao()
    {
         if (libao1.activeInHierarchy)
         {
            NGUITools.SetActive(libao1, false);
        }
        else if (libao2.activeInHierarchy)
        {
            NGUITools.SetActive(libao2, false);
        }
        else if (libao3.activeInHierarchy)
        {
            NGUITools.SetActive(libao3, false);
        }
        else if (libao4.activeInHierarchy)
        {
            NGUITools.SetActive(libao4, false);
        }
        else if (libao5.activeInHierarchy)
        {
            NGUITools.SetActive(libao5, false);
        }
        else if (libao6.activeInHierarchy)
        {
            NGUITools.SetActive(libao6, false);
        }
        else if (libao7.activeInHierarchy)
        {
            NGUITools.SetActive(libao7, false);
        }
        else if (libao8.activeInHierarchy)
        {
            NGUITools.SetActive(libao8, false);
        }
        else if (libao9.activeInHierarchy)
        {
            NGUITools.SetActive(libao9, false);
        }
        else if (libao10.activeInHierarchy)
        {
            NGUITools.SetActive(libao10, false);
        }
        else if (libao11.activeInHierarchy)
        {
            NGUITools.SetActive(libao11, false);
        }
        else if (libao12.activeInHierarchy)
        {
            NGUITools.SetActive(libao12, false);
        }
        else if (libao13.activeInHierarchy)
        {
            NGUITools.SetActive(libao13, false);
        }
        else if (libao14.activeInHierarchy)
        {
            NGUITools.SetActive(libao14, false);
        }
    }

    /// <summary>
    /// Starts a purchase by calling order on the Unity player's current Android activity with code
    /// 001. The other libaoNBuy methods differ only in the code, which always matches their number.
    /// No reward is granted here; only Get grants rewards, and none of these methods call it.
    /// </summary>
    public void libao1Buy()
    {
        Debug.Log("libao1Buy");
        // The using blocks release both Java references once the call returns. This path only
        // reaches Java in an Android player, where the UnityPlayer class exists.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "001");
        }
    }

    public void libao2Buy()
    {
        Debug.Log("libao2Buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "002");
        }
    }

    public void libao3Buy()
    {
        Debug.Log("libao3Buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "003");
        }
    }

    public void libao4Buy()
    {
        Debug.Log("libao4Buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "004");
        }
    }

    public void libao5Buy()
    {
        Debug.Log("libao5Buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "005");
        }
    }

    /// <summary>
    /// From this method on, the names use a lowercase buy, so any UI event that binds to them by
    /// name must use that exact spelling.
    /// </summary>
    public void libao6buy()
    {
        Debug.Log("libao6buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "006");
        }
    }

    public void libao7buy()
    {
        Debug.Log("libao7buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "007");
        }
    }

    public void libao8buy()
    {
        Debug.Log("libao8buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "008");
        }
    }

    public void libao9buy()
    {
        Debug.Log("libao9buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "009");
        }
    }

    public void libao10buy()
    {
        Debug.Log("libao10buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "010");
        }
    }

    public void libao11buy()
    {
        Debug.Log("libao11buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "011");
        }
    }

    public void libao12buy()
    {
        Debug.Log("libao11buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "012");
        }
    }

    public void libao13buy()
    {
        Debug.Log("libao11buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("order", "013");
        }
    }

    public void libao14buy()
    {
        Debug.Log("libao11buy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Code 014 is the last. Get and ShowLiBao handle the same numbers 1 to 14, so adding a
            // panel needs a code here, a case in both switches, and a branch in Hide and
            // hidelibao.
            jo.Call("order", "014");
        }
    }
}
