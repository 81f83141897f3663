using UnityEngine;

/// <summary>
/// The race's figures, on the UI root. CenterFPU adds to them as the race goes and reads them at
/// the settlement; the race time counts itself in scaled time, so a pause does not count.
/// </summary>
public class RaceRecord : MonoBehaviour {
    public int _gametime;       //比赛用时（秒）
    public int _goldget;        //获得金币
    public int _hurtout;        //输出伤害
    public int _monsterkill;    //杀死怪物数量
    public int _traveldistance; //行驶距离
    public bool _bosskill;      //是否杀死boss
    public int _bosskillnum;    //杀死boss数量
    public int _fragmentget;    //获得碎片
    /// <summary>
    /// The boss's health left, 0 to 1. It starts full: a boss not yet hurt (or never met) has all of
    /// its health, which gives no boss-stage stars and no challenge-mode boss kill.
    /// </summary>
    public float BossHud = 1;
    /// <summary>
    /// The player's health left, 0 to 1, as HpAndItemUdateEffect reports it.
    /// </summary>
    public float PlayerHp;

    private float gametime;
    void Update()
    {
        gametime += Time.deltaTime;
        _gametime = (int)gametime;
    }
}
