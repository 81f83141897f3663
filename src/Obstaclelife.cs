using UnityEngine;

/// <summary>
/// Health of an obstacle that can be shot down; at zero it is taken away through its
/// ObstacleCollider.
/// </summary>
public class Obstaclelife : MonoBehaviour {
    [SerializeField]
    private int hp;

    public void BeAtk(int hurt)
    {
        hp -= hurt;
        if (hp <= 0)
        {
            GetComponent<ObstacleCollider>().destory();
        }
    }
}
