/// <summary>
/// Loads the TaskData table (任务配置表) once in Awake.
/// </summary>
public class Loadtask : LoadTable {

    void Awake()
    {
        Load("TaskData");
    }
}
