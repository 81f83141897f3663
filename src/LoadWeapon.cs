/// <summary>
/// Loads the WeaponData table (武器配置表) once in Awake.
/// </summary>
public class LoadWeapon : LoadTable {

    void Awake()
    {
        Load("WeaponData");
    }
}
