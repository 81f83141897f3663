/// <summary>
/// Loads the CarData table (飞机配置表) once in Awake.
/// </summary>
public class LoadCar : LoadTable {

    void Awake()
    {
        Load("CarData");
    }
}
