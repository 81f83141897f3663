/*
 * Keeps a static reference to the ModelMange set in Awake; GetInastance returns it, or null before
 * any Awake ran.
 */
using UnityEngine;

public class ModelMange : MonoBehaviour {

    private static ModelMange instance;
    public static ModelMange GetInastance
    {
        get
        {
            if (instance == null)
            {
                return null;
            }
            return instance;
        }
    }
    void Awake()
    {
        instance = GetComponent<ModelMange>();
    }

}
