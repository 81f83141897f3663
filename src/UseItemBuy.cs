using UnityEngine;

/// <summary>
/// The item purchase dialog that the stage panel's items, the mode cards with no attempts left and
/// the race's buy buttons open. When it opens it shows the choice in Player.curselectitemtype
/// (1 to 4 the items, 5 a challenge attempt, 6 an endless attempt) and its price. Buy pays the
/// gems for one more; Close hides it and lets time run again.
/// </summary>
public class UseItemBuy : MonoBehaviour {

    // Gems for one of each choice. The attempts cost what the race's replay charges for them.
    private int[] prices = { 10, 10, 10, 10, 20, 10 };

    // The mode select whose cards show the attempts; a race has none.
    public MainUI_ModelSelect modelselect;

    void OnEnable()
    {
        int type = Player.GetInstance().curselectitemtype;
        for (int i = 1; i <= prices.Length; i++)
        {
            NGUITools.SetActive(transform.Find("item" + i).gameObject, i == type);
        }
        transform.Find("Btn_buy/Label").GetComponent<UILabel>().text = prices[type - 1].ToString();
    }

    public void Buy()
    {
        Player player = Player.GetInstance();
        LiBaoCenter center = LiBaoCenter.Getinstance;
        int type = player.curselectitemtype;
        // The gems are taken where LiBaoCenter.ZuanshiAdd shows them: through the title bar in
        // MainUI, straight from the record in a race. Short of them, the shop's gem page opens.
        bool paid = center.biaotipanel != null ? center.biaotipanel.zuanshiupdate(prices[type - 1], false) : player.Usezuanshi(prices[type - 1]);
        if (!paid)
        {
            center.ShowShoppanel(shopTabType.diamond);
            return;
        }
        if (center.mainui != null)
        {
            center.mainui.GoldAndZuanshiUpdate();
        }
        if (type <= 4)
        {
            center.ItemAdd(type, 1);
        }
        else
        {
            // taozhancountadd takes 1 for a challenge attempt and 2 for an endless one.
            player.taozhancountadd(type - 4, 1);
            if (modelselect != null)
            {
                modelselect.Taozhancountinit();
            }
        }
        player.AudioPlay("dianjianniu");
    }

    public void Close()
    {
        NGUITools.SetActive(gameObject, false);
        Time.timeScale = 1;
        Player.GetInstance().AudioPlay("dianjianniu");
    }
}
