/*
 * Keeps this object at a fixed offset from a target Transform, found by tag when none is assigned.
 */
using UnityEngine;

public class ThingFllow : MonoBehaviour {
    [SerializeField]
    private string tag;//试用于player 的tag
    //目标
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float Dis_X;
    [SerializeField]
    private float Dis_Y;
    [SerializeField]
    private float Dis_Z;
    void Awake()
    {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag(tag).transform;
        }
        if (target == null)
        {
            Debug.Log("target is null");
        }
        // An offset left at zero is taken from the current placement at Awake, so only nonzero
        // values set in the inspector override it.
        if (Dis_X == 0)
        {
            Dis_X = transform.position.x - target.transform.position.x;
        }
        if (Dis_Y == 0)
        {
            Dis_Y = transform.position.y - target.transform.position.y;
        }
        if (Dis_Z == 0)
        {
            Dis_Z = transform.position.z - target.transform.position.z;
        }
    }
    void LateUpdate()
    {
        // LateUpdate runs after all Update calls, so the offset follows the target's position for
        // this frame.
        transform.position = new Vector3(target.transform.position.x+ Dis_X, (target.transform.position.y + Dis_Y), (target.transform.position.z + Dis_Z));
    }
}
