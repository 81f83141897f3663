/// <summary>
/// Loads the CheckData table (签到配置表) once in Awake.
/// </summary>
public class LoadCheck : LoadTable {

    void Awake()
    {
        Load("CheckData");
    }
}
