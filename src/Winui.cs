/*
 * Runs a card-flip reward panel with four cards: the first flip is free, each later flip costs
 * diamonds, and each flip reveals a prize drawn at random from the four prizes set up for the
 * current game mode. OnEnable restarts the background tween and calls init, which re-enables the
 * cards and fills both the Awards table and the award faces from Player data for StoryModel,
 * UnlimitedModel or ChallengeModel. Each CardClick method plays its card's flip tween, and the
 * tween's finish callback turns the award face. AwardGet draws a prize without replacement, grants
 * it through the Player singleton and writes it onto the clicked card. WinUiShowFinish uses timed
 * Invoke calls to turn the cards back and hide the award faces.
 */
using UnityEngine;


public class Winui : MonoBehaviour {

    /// <summary>
    /// Clickable card objects; four are expected, because the CardClick methods and ItemShow_Init
    /// index 0 to 3. Each card needs a TweenRotation, a BoxCollider and the children "Free" and
    /// "show/Label". Its parent must hold an "Award" child, which in turn has "Award", "numLabel"
    /// and "nameico" children.
    /// </summary>
    public GameObject[] cards;

    [SerializeField]
    private TweenScale TS;

    /// <summary>
    /// Cached Player singleton. It supplies the game mode and the prize tables, and it applies the
    /// gold, diamond, item and equipment changes.
    /// </summary>
    private Player player;
    /// <summary>
    /// Index into player.faipai_daojudatas of the item prize. GetItemId picks it in ChallengeModel
    /// only. While it is -1, a drawn item prize is only logged and grants nothing.
    /// </summary>
    private int curdaojuid;
    /// <summary>
    /// Index into player.faipai_equipdatas of the equipment prize. GetEquipId picks it in every
    /// mode that ItemShow_Init handles; the value is -1 until then.
    /// </summary>
    private int curequipid;

    /// <summary>
    /// Number of cards flipped so far. At 0 the next flip is free; at n of 1 or more it costs 10·n
    /// diamonds, with 30 raised to 40, so the second, third and fourth flips cost 10, 20 and 40.
    /// </summary>
    [HideInInspector]
    public int clickcount = 0;
    private bool isfrist;

    /// <summary>
    /// One row per prize. Column 0 holds the draw weight as a fraction of 1, scaled by 1000 and
    /// truncated when drawn, or -1 once the prize has been drawn. Column 1 holds a type code from 1
    /// to 4 whose meaning depends on the game mode. ItemShow_Init refills every row each time the
    /// panel opens.
    /// </summary>
    private float[,] Awards = new float[4, 2];//第一个是概率，第二个是类型


    /// <summary>
    /// Runs before OnEnable, so TS and player are ready when OnEnable first uses them. A missing
    /// "BG" child or tween makes the lookup below throw.
    /// </summary>
    void Awake() {

        if (TS == null) {
            TS = transform.Find("BG").GetComponent<TweenScale>();
        }
        if (player == null) {
            player = Player.GetInstance();
        }

    }

    void OnEnable()
    {
        // Restarting from the first frame makes the background scale in again on every showing,
        // not only the first.
        TS.ResetToBeginning();
        TS.Play();

        init();
    }

    

    /// <summary>
    /// Flips cards[0]. The first flip of a round is free; later flips go through ZuanShiJuge. When
    /// ZuanShiJuge fails, nothing here runs and clickcount stays the same.
    /// </summary>
    public void CardClick1() {

        // clickcount == 0 is tested first, so the else-if below, which carries the diamond charge,
        // only runs for paid flips.
        if (clickcount == 0) {
            //不扣钻石，播放动画，随机内容
            cards[0].GetComponent<TweenRotation>().ResetToBeginning();
            cards[0].GetComponent<TweenRotation>().Play();
            // Turns the award face to 90° on Y, which leaves it edge-on until KaipaiFanFinish
            // plays its rotation tween.
            cards[0].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            // Chains the award reveal onto the end of this card's flip.
            cards[0].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[0]); });

            // Draws and grants the prize and writes it onto this card's award face while the flip
            // is still running.
            AwardGet(cards[0]);
            // With its collider off, this card cannot be flipped again; init turns the collider
            // back on for the next round.
            cards[0].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            // Runs after the increment, so the labels show the price of the next flip.
            ZuanshiShowe();
        }
        else if (clickcount >= 1 && ZuanShiJuge(10 * clickcount))
        {
            //扣钻石，播放动画，随机内容
            cards[0].GetComponent<TweenRotation>().ResetToBeginning();
            cards[0].GetComponent<TweenRotation>().Play();
            // This branch calls AwardGet before rotating the award face, unlike the free branch.
            // The order has no effect, because AwardGet only changes sprites and labels.
            AwardGet(cards[0]);
            cards[0].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);

            cards[0].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[0]); });
            cards[0].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
    }

    /// <summary>
    /// Same steps as CardClick1, applied to cards[1].
    /// </summary>
    public void CardClick2() {
        if (clickcount == 0)
        {
            //不扣钻石，播放动画，随机内容
            cards[1].GetComponent<TweenRotation>().ResetToBeginning();
            cards[1].GetComponent<TweenRotation>().Play();
            cards[1].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            cards[1].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[1]); });
            AwardGet(cards[1]);
            cards[1].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
        else if (clickcount >= 1 && ZuanShiJuge(10 * clickcount))
        {
            //扣钻石，播放动画，随机内容
            cards[1].GetComponent<TweenRotation>().ResetToBeginning();
            cards[1].GetComponent<TweenRotation>().Play();
            cards[1].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            cards[1].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[1]); });
            AwardGet(cards[1]);
            cards[1].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
    }

    /// <summary>
    /// Same steps as CardClick1, applied to cards[2].
    /// </summary>
    public void CardClick3() {
        if (clickcount == 0)
        {
            //不扣钻石，播放动画，随机内容
            cards[2].GetComponent<TweenRotation>().ResetToBeginning();
            cards[2].GetComponent<TweenRotation>().Play();
            cards[2].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            cards[2].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[2]); });
            AwardGet(cards[2]);
            cards[2].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
        else if (clickcount >= 1 && ZuanShiJuge(10 * clickcount))
        {
            //扣钻石，播放动画，随机内容
            cards[2].GetComponent<TweenRotation>().ResetToBeginning();
            cards[2].GetComponent<TweenRotation>().Play();
            cards[2].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            cards[2].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[2]); });
            AwardGet(cards[2]);
            cards[2].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
    }

    /// <summary>
    /// Same steps as CardClick1, applied to cards[3].
    /// </summary>
    public void CardClick4() {
        if (clickcount == 0)
        {
            //不扣钻石，播放动画，随机内容
            cards[3].GetComponent<TweenRotation>().ResetToBeginning();
            cards[3].GetComponent<TweenRotation>().Play();
            cards[3].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            cards[3].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[3]); });
            AwardGet(cards[3]);
            cards[3].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
        else if (clickcount >= 1 && ZuanShiJuge(10 * clickcount))
        {
            //扣钻石，播放动画，随机内容
            cards[3].GetComponent<TweenRotation>().ResetToBeginning();
            cards[3].GetComponent<TweenRotation>().Play();
            cards[3].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
            cards[3].GetComponent<TweenRotation>().SetOnFinished(() => { KaipaiFanFinish(cards[3]); });
            AwardGet(cards[3]);
            cards[3].GetComponent<BoxCollider>().enabled = false;
            clickcount++;
            ZuanshiShowe();
        }
    }

    /// <summary>
    /// 奖励随机
    /// </summary>
    private void AwardGet(GameObject g) {
        Player.GetInstance().AudioPlay("zhuangbeiqianghua");//翻牌音效
        // Draws without replacement. per lies in 0 to 999, and the loop adds each remaining
        // prize's weight ×1000 until the running total exceeds per. With weights 0.4, 0.3, 0.2,
        // 0.1 and per = 550, the total reaches 400 and then 700, so prize 1 is chosen. Its row is
        // set to -1, and RandomPerAdd moves its 0.3 onto prize 0, giving 0.7, 0.2, 0.1, which
        // still sums to 1.
        int  per =   Random.Range(0, 1000);
        int cul = 0;
        // Stays -1 if no remaining prize pushes the total past per, for example when truncation
        // leaves the weights short of 1000 or all four prizes are drawn. Each mode branch then
        // only logs, and the click still counts.
        int curpoint = -1;
        for (int i = 0; i < 4; i++)
        {
            // -1 marks a prize already drawn this round; skipping it leaves it out of the running
            // total.
            if (Awards[i,0]== -1) {
                continue;
            }
            cul += (int)(Awards[i, 0] * 1000);
            if (cul > per)
            {
               curpoint = i;
               float temp = Awards[i, 0];
               // The row is marked before its weight is passed on, so RandomPerAdd cannot hand the
               // weight back to this same row.
               Awards[i, 0] = -1;
               RandomPerAdd(temp);
               break;
            }
        }

        //根据游戏模式随机出不同的奖励
        if (player.GameModel == "StoryModel") {
            if (curpoint >= 0)
            {
                if (Awards[curpoint, 1] == 1)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
                    // Gold and diamond prizes show the number label and hide the name icon;
                    // equipment prizes do the opposite.
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    // item1xiaogouhave raises gold prizes by a fifth in every mode: 100 becomes
                    // 120, 200 becomes 240 and 300 becomes 360. The label shows the amount
                    // actually granted, not the base amount that ItemShow_Init previewed.
                    if (player.item1xiaogouhave)
                    {
                        player.goldAdd(120);
                        g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 120);
                    }
                    else
                    {
                        player.goldAdd(100);
                        g.transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+100";
                    }
                }
                else if (Awards[curpoint, 1] == 2)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    if (player.item1xiaogouhave)
                    {
                        player.goldAdd(240);
                        g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 240);

                    }
                    else
                    {
                        player.goldAdd(200);
                        g.transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+200";

                    }
                }
                else if (Awards[curpoint, 1] == 3)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    player.zuanshiAdd(8);
                    g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 8);
                }
                else if (Awards[curpoint, 1] == 4)
                {
                    // curequipid was picked when the panel opened, so the equipment won is the one
                    // ItemShow_Init put on cards[3], whichever card is flipped.
                    if (curequipid < 0)
                    {
                        Debug.Log("算法出错");
                    }
                    else
                    {
                        // EquipGet unlocks the equipment only if it is still locked.
                        EquipGet(player.faipai_equipdatas[curequipid].id, player.faipai_equipdatas[curequipid].zhuanshi);
                        g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].ico;
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, false);
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, true);
                        g.transform.parent.transform.Find("Award/nameico").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].nameico;
                    }
                }
            }
            else
            {
                Debug.Log("算法出错");
            }
        }
        else if (player.GameModel == "UnlimitedModel")
        {
            // Same steps as StoryModel with different amounts: type 1 is 200 gold, and types 2 and
            // 3 are 8 and 18 diamonds.
            if (curpoint >= 0)
            {
                if (Awards[curpoint, 1] == 1)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    if (player.item1xiaogouhave)
                    {
                        player.goldAdd(240);
                        g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 240);
                    }
                    else
                    {
                        player.goldAdd(200);
                        g.transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+200";
                    }
                }
                else if (Awards[curpoint, 1] == 2)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    player.zuanshiAdd(8);
                    g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 8);
                }
                else if (Awards[curpoint, 1] == 3)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    player.zuanshiAdd(18);
                    g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 18);
                }
                else if (Awards[curpoint, 1] == 4)
                {
                    if (curequipid < 0)
                    {
                        Debug.Log("算法出错");
                    }
                    else
                    {
                        EquipGet(player.faipai_equipdatas[curequipid].id, player.faipai_equipdatas[curequipid].zhuanshi);
                        g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].ico;
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, false);
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, true);
                        g.transform.parent.transform.Find("Award/nameico").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].nameico;
                    }
                }
            }
            else
            {
                Debug.Log("算法出错");
            }
        }
        else if (player.GameModel == "ChallengeModel")
        {
            // Type 3 is the item that GetItemId chose in ItemShow_Init; the other types follow the
            // same steps as the other modes.
            if (curpoint >= 0)
            {
                if (Awards[curpoint, 1] == 1)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    if (player.item1xiaogouhave)
                    {
                        player.goldAdd(360);
                        g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 360);
                    }
                    else
                    {
                        player.goldAdd(300);
                        g.transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+300";
                    }
                }
                else if (Awards[curpoint, 1] == 2)
                {
                    g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                    NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                    player.zuanshiAdd(8);
                    g.transform.parent.Find("Award/numLabel").GetComponent<UILabel>().text = string.Format("+{0}", 8);
                }
                else if (Awards[curpoint, 1] == 3)
                {
                    if (curdaojuid < 0)
                    {
                        Debug.Log("算法出错");
                    }
                    else
                    {
                        // Adds one of the item, matching the "+1" label. The number label stays on
                        // because items show a count rather than a name icon.
                        ItemGet(player.faipai_daojudatas[curdaojuid].id);
                        g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_daojudatas[curdaojuid].ico;
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, true);
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, false);
                        g.transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+1";
                    }
                }
                else if (Awards[curpoint, 1] == 4)
                {
                    if (curequipid < 0)
                    {
                        Debug.Log("算法出错");
                    }
                    else
                    {
                        EquipGet(player.faipai_equipdatas[curequipid].id, player.faipai_equipdatas[curequipid].zhuanshi);
                        g.transform.parent.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].ico;
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/numLabel").gameObject, false);
                        NGUITools.SetActive(g.transform.parent.transform.Find("Award/nameico").gameObject, true);
                        g.transform.parent.transform.Find("Award/nameico").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].nameico;
                    }
                }
            }
            else
            {
                Debug.Log("算法出错");
            }
        }

    }
    /// <summary>
    /// 控制几个盒子开关
    /// </summary>
    private void BoxActive(bool flage) {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<BoxCollider>().enabled = flage;
        }
    }

    /// <summary>
    /// 钻石计算
    /// </summary>
    private bool ZuanShiJuge(int num) {

        // Only the fourth flip's price is remapped: clickcount 3 would cost 30 but is charged 40.
        // ZuanshiShowe applies the same remap, so the label matches the charge.
        if (num == 30)
        {
            num = 40;
        }
        // A false result opens the diamond tab of the shop and makes the calling CardClick method
        // skip the flip.
        if (player.Usezuanshi(num))
        {
            return true;
        }
        else {//钻石不足则跳转到商店
            LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.diamond);
            return false;
        }
    }


    private void init()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            // Colliders and rotations are reset here because each flip turns its card's collider
            // off.
            cards[i].GetComponent<BoxCollider>().enabled = true;
            // Setting the rotation to zero undoes the angle left on each card by the previous
            // round's flip tweens.
            cards[i].transform.localEulerAngles = Vector3.zero;
        }
        // Cleared before ItemShow_Init, so a mode that picks no item leaves curdaojuid at -1
        // rather than at an index from the last round.
        curdaojuid = -1;
        curequipid = -1;
        // HideItem must run first. It switches off every number label and name icon, and
        // ItemShow_Init then turns on only those its mode needs.
        HideItem();
        ItemShow_Init();
    }

    /// <summary>
    /// 隐藏很多奖励标志，这样就不会出问题了
    /// </summary>
    void HideItem() {
        // Hides the number label and name icon on every card's award face; the sprites stay as
        // they are.
        for (int i = 0; i < cards.Length; i++)
        {
            NGUITools.SetActive(cards[i].transform.parent.transform.Find("Award/numLabel").gameObject, false);
            NGUITools.SetActive(cards[i].transform.parent.transform.Find("Award/nameico").gameObject, false);
        }
    }

    /// <summary>
    /// 初始化展示内容
    /// </summary>
    private void ItemShow_Init() {
        // Lays out the mode's four prizes on cards 0 to 3 in the same order as the Awards rows, so
        // card i previews the prize with type code i+1. Gold is previewed at its base amount,
        // without the item1xiaogouhave bonus.
        if (player.GameModel == "StoryModel") {
            cards[0].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
            NGUITools.SetActive(cards[0].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[0].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+100";
            cards[1].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
            NGUITools.SetActive(cards[1].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[1].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+200";

            NGUITools.SetActive(cards[2].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[2].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
            cards[2].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+8";

            // Picked once per round, so the equipment shown here is the one granted whenever type
            // 4 is drawn.
            curequipid = GetEquipId();
            cards[3].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].ico;
            NGUITools.SetActive(cards[3].transform.parent.transform.Find("Award/nameico").gameObject, true);
            cards[3].transform.parent.transform.Find("Award/nameico").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].nameico;

            //记得剧情模式id是从0开始的
            Awards[0, 0] = player.faipadatas[0].awardper; Awards[0, 1] = 1;
            Awards[1, 0] = player.faipadatas[1].awardper; Awards[1, 1] = 2;
            Awards[2, 0] = player.faipadatas[2].awardper; Awards[2, 1] = 3;
            Awards[3, 0] = player.faipadatas[3].awardper; Awards[3, 1] = 4;

        }
        else if (player.GameModel == "UnlimitedModel")
        {
            cards[0].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
            NGUITools.SetActive(cards[0].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[0].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+200";
            cards[1].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
            NGUITools.SetActive(cards[1].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[1].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+8";
            cards[2].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
            NGUITools.SetActive(cards[2].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[2].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+18";
            curequipid = GetEquipId();
            cards[3].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].ico;
            NGUITools.SetActive(cards[3].transform.parent.transform.Find("Award/nameico").gameObject, true);
            cards[3].transform.parent.transform.Find("Award/nameico").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].nameico;

            // faipadatas holds four weight rows per mode: 0 to 3 for StoryModel, 4 to 7 for
            // UnlimitedModel and 8 to 11 for ChallengeModel. Refilling the rows also restores any
            // marked -1 in the last round.
            Awards[0, 0] = player.faipadatas[4].awardper; Awards[0, 1] = 1;
            Awards[1, 0] = player.faipadatas[5].awardper; Awards[1, 1] = 2;
            Awards[2, 0] = player.faipadatas[6].awardper; Awards[2, 1] = 3;
            Awards[3, 0] = player.faipadatas[7].awardper; Awards[3, 1] = 4;
        }
        else if (player.GameModel == "ChallengeModel")
        {
            // Unlike the other modes, the number label on cards[2] is left off here, so the item
            // preview shows only its icon.
            cards[0].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "jinbibit1";
            cards[0].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+300";
            NGUITools.SetActive(cards[0].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            cards[1].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = "zhuanshibit1";
            cards[1].transform.parent.transform.Find("Award/numLabel").GetComponent<UILabel>().text = "+8";
            NGUITools.SetActive(cards[1].transform.parent.transform.Find("Award/numLabel").gameObject, true);
            // The item and the equipment are picked with separate random rolls.
            curdaojuid = GetItemId();
            cards[2].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_daojudatas[curdaojuid].ico;
            curequipid = GetEquipId();
            cards[3].transform.parent.transform.Find("Award/Award").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].ico;
            NGUITools.SetActive(cards[3].transform.parent.transform.Find("Award/nameico").gameObject, true);
            cards[3].transform.parent.transform.Find("Award/nameico").GetComponent<UISprite>().spriteName = player.faipai_equipdatas[curequipid].nameico;

            Awards[0, 0] = player.faipadatas[8].awardper; Awards[0, 1] = 1;
            Awards[1, 0] = player.faipadatas[9].awardper; Awards[1, 1] = 2;
            Awards[2, 0] = player.faipadatas[10].awardper; Awards[2, 1] = 3;
            Awards[3, 0] = player.faipadatas[11].awardper; Awards[3, 1] = 4;
        }
    }

    /// <summary>
    /// 语句执行完代表动画完成
    /// </summary>
    public void KaipaiFanFinish(GameObject g) {
        
        // Runs when a card's flip tween ends, as set up in the CardClick methods. It plays the
        // rotation tween on the award face that the click had turned to 90° on Y.
        g.transform.parent.Find("Award").GetComponent<TweenRotation>().Play();
       
    }

    /// <summary>
    /// 根据概率随机出装备id
    /// </summary>
    private int GetEquipId() {
        
        // Weighted pick over the first twelve entries: each awardper is scaled by 1000 and
        // truncated, and the method returns the first index whose running total exceeds the roll.
        // With weights 0.5, 0.3, 0.2 and a roll of 650, the totals 500 and then 800 give index 1.
        // If the totals never pass the roll, it returns -1. The table needs twelve entries unless
        // a pick is made earlier.
        int per = Random.Range(0, 1000);
        int cul = 0;
        for (int i = 0; i < 12; i++)
        {
            cul += (int)(player.faipai_equipdatas[i].awardper * 1000);
            if (per < cul)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 根据概率随机出道具id
    /// </summary>
    private int GetItemId()
    {

        // Same weighted pick as GetEquipId, over player.faipai_daojudatas.
        int per = Random.Range(0, 1000);

        int cul = 0;
        for (int i = 0; i < 12; i++)
        {
            cul += (int)(player.faipai_daojudatas[i].awardper * 1000);
            if (per < cul)
            {
                return i;
            }
        }
        return  -1;
    }

    /// <summary>
    /// Gives a drawn prize's weight to the first prize not yet drawn, so the remaining weights keep
    /// their previous total. Once all four prizes are drawn, the weight is dropped.
    /// </summary>
    private void RandomPerAdd(float per) {
        for (int i = 0; i < 4; i++)
        {
            if (Awards[i,0] == -1) {
                continue;
            }
            Awards[i, 0] += per;
            break;
        }
    }

    /// <summary>
    /// 装备获取id-通用id
    /// </summary>
    private void EquipGet(int id, int zuanshi)
    {
        // Equipment ids fall in three ranges, 0 to 5, 10 to 15 and 20 to 25, each mapped to its
        // own player list; ids outside these ranges grant nothing. Equipment that is already
        // unlocked grants nothing more; otherwise it is unlocked and its list is re-sorted.
        if (id <= 5 && id >= 0)
        {
            // Converts the equipment id into its index in the named list, which both the unlock
            // check and equipunlock use.
            int point = player.GetPointByIDInPlayeritems(id, "chaoren");
            if (player.Playeritems_chaoren[point].unlock)
            {
               
            }
            else {
                player.equipunlock(point, "chaoren");
                player.chaorensort();
            }
        }
        else if (id <= 15 && id >= 10) {
            int point = player.GetPointByIDInPlayeritems(id, "car");
            if (player.Playeritems_car[point].unlock)
            {

            }
            else
            {
                player.equipunlock(point, "car");
                player.carsort();
            }
        }
        else if (id <= 25 && id >= 20) {
            int point = player.GetPointByIDInPlayeritems(id, "weapon");
            if (player.Playeritems_weapon[point].unlock)
            {

            }
            else
            {
                player.equipunlock(point, "weapon");
                player.weaponsort();
            }
        }
    }

    private void ItemGet(int id)
    {
        player.UseItemAdd(id, 1);
    }

    /// <summary>
    /// 面板展示逻辑结束后把卡牌翻回背面
    /// </summary>
    public void WinUiShowFinish() {
        // Invoke calls methods by name, so renaming test or Awardrecover without updating these
        // strings stops the cards from turning back. test runs 1.5 s after this call.
        Invoke("test", 1.5f);
    }

    private void test() {
        for (int i = 0; i < cards.Length; i++)
        {
            // Cards are reactivated before their tweens run, because an inactive object does not
            // update its tweens.
            NGUITools.SetActive(cards[i], true);
        }


        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<TweenRotation>().ResetToBeginning();
            // Resets each card's flip tween and then runs it backwards.
            cards[i].GetComponent<TweenRotation>().Play(false);
        }
        // Awardrecover runs 0.3 s after the reverse flips start.
        Invoke("Awardrecover", 0.3f);
    }

    private void Awardrecover() {
        
        for (int i = 0; i < cards.Length; i++)
        {
            // Turns every award face edge-on at 90° on Y, the same pose the CardClick methods set
            // before a flip; HideItem then clears the labels.
            cards[i].transform.parent.Find("Award").localEulerAngles = new Vector3(0, 90, 0);
        }
        isfrist = true;
        HideItem();
    }

    /// <summary>
    /// 根据完成fanpai次数显示钻石
    /// </summary>
    private void ZuanshiShowe()
    {
        // Runs after each successful flip. It hides every card's "Free" marker and shows the next
        // flip's price, clickcount·10 with 30 raised to 40 to match ZuanShiJuge. After flips one
        // to four, the labels read 10, 20, 40 and 40.
        for (int i = 0; i < cards.Length; i++)
        {
            NGUITools.SetActive(cards[i].transform.Find("Free").gameObject, false);
            int price = clickcount * 10;
            if (price == 30)
            {
                price = 40;
            }
                cards[i].transform.Find("show/Label").GetComponent<UILabel>().text = price.ToString();
        }
    }
}
