using UnityEngine;

/// <summary>
/// An obstacle on the track. The player running into it is hurt and the camera shakes (CarControl
/// stops the shake once the car is blocked or set free); destory takes the obstacle away.
/// </summary>
public class ObstacleCollider : MonoBehaviour {
    [SerializeField]
    private int hurt;   //撞到障碍物的伤害

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            CenterFPU.Getinstance.BeATK(hurt);
            CenterFPU.Getinstance.CameraShake_Obscale();
        }
    }

    public void destory()
    {
        Destroy(gameObject);
    }
}
