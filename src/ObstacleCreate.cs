/*
 * Manages lanes, each a parent transform whose children are fixed spawn slots, and places pickups
 * on them. Awake indexes the slots and fills a shared pool of slot numbers. CreateObstacle hides
 * every slot, then, for lanes picked by a rotating start index and spacing, instantiates
 * CenterFPU's jinbi prefab at random slots drawn from that pool, plus one more through
 * Createjinbi. CrateSuipian drops a given prefab onto an inactive slot of a random lane, and
 * CreateEnd moves a finish object to Endpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleCreate : MonoBehaviour
{
    [SerializeField]
    private Transform[] obstaclseparents;
    [SerializeField]
    private int Maxnum;
    /// <summary>
    /// Slot numbers 0 to Maxnum-1, drawn without replacement by Getrandompoint and refilled when
    /// empty. The pool is shared by all lanes and calls.
    /// </summary>
    ArrayList points = new ArrayList();//随机设置出现障碍位置
    List<GameObject[]> obstacles;
    [SerializeField]
    private int lanspace;//设置障碍物轨道间距
    /// <summary>
    /// 当前应该出现的轨道
    /// </summary>
    private int curindex;

    [SerializeField]
    private bool Isfirst;

    [SerializeField]
    private Transform Endpoint;

    private void Awake()
    {
        for (int i = 0; i < Maxnum; i++)
        {
            points.Add(i);
        }


        obstacles = new List<GameObject[]>();
        for (int i = 0; i < obstaclseparents.Length; i++)
        {
            GameObject[] g = new GameObject[Maxnum];
            int jj = 0;
            // Each parent's children fill its array in order, so a parent must have no more than
            // Maxnum children. Hide and the spawners read every slot.
            foreach (Transform t in obstaclseparents[i])
            {
                g[jj] = t.gameObject;
                jj++;
            }
            obstacles.Add(g);

        }

        // A non-first segment places one pickup per chosen lane right away; the first segment
        // starts with every slot hidden.
        if (!Isfirst)
        {
            CreateObstacle(1, lanspace);

        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    ///生成障碍物
    /// </summary>
    /// <param name="num">障碍物数量</param>
    /// <param name="_space">轨道间隔</param>
    public void CreateObstacle(int num, int _space)
    {
        Hide();
        // num is clamped to the range 1 to Maxnum, and the spacing to at least 1.
        if (num <= 0)
        {
            num = 1;
        }
        else if (num > Maxnum)
        {
            num = Maxnum;
        }
        int pointindex = -1;
        if (_space > 0)
        {
            lanspace = _space;
        }
        else
        {
            lanspace = 1;
        }

        // Lanes run from curindex in steps of lanspace. With 6 lanes, curindex 1 and lanspace 2,
        // lanes 1, 3 and 5 each get num pickups plus one from Createjinbi.
        for (int i = curindex; i < obstaclseparents.Length; i += lanspace)
        {
            for (int j = 0; j < num; j++)
            {
                pointindex = Getrandompoint();
                GameObject g = Instantiate(CenterFPU.Getinstance.jinbi);
                g.transform.position = new Vector3(obstacles[i][pointindex].transform.position.x, g.transform.position.y, obstacles[i][pointindex].transform.position.z);
                g.SetActive(true);
                g.GetComponent<DropItem>().init("gold", 1);
            }

            Createjinbi(i);
        }


        // curindex cycles from 0 up to Length/2; with 5 lanes it goes 0, 1, 2 and then back to 0.
        curindex++;
        if (curindex > obstaclseparents.Length / 2)
        {
            curindex = 0;
        }
    }


    public void CrateSuipian(GameObject g)
    {
        GameObject suipian= Instantiate(g);

        int trackindex = Random.Range(0, obstaclseparents.Length);
        int obstacleindex = 0;
        System.Collections.ArrayList obstacleindexs = new System.Collections.ArrayList();
        for (int i = 0; i < obstacles[trackindex].Length; i++)
        {
            obstacleindexs.Add(i);
        }
        while (true)
        {
            obstacleindex = Random.Range(0, obstacleindexs.Count);
            if (!obstacles[trackindex][obstacleindex].activeInHierarchy)
            {        
                break;
            }
            else
            {
                obstacleindexs.RemoveAt(obstacleindex);
                if (obstacleindexs.Count==0)
                {
                    break;
                }
            }
        }      

        suipian.transform.position = obstacles[trackindex][obstacleindex].transform.position;
        suipian.transform.parent = obstacles[trackindex][obstacleindex].transform.parent;
        suipian.transform.localScale = obstacles[trackindex][obstacleindex].transform.localScale;
        suipian.SetActive(true);

    }


    public void CreateEnd(Transform end)
    {
        end.position = Endpoint.position;
        end.gameObject.SetActive(true);
    }


    /// <summary>
    /// 从可用位置中随机取出一个位置索引
    /// </summary>
    private int Getrandompoint()
    {
        // Example with Maxnum 4: two lanes with num 3 draw six slots, so the pool empties after
        // four draws and is refilled for the last two. No slot repeats within one fill.
        if (points.Count <= 0)
        {
            for (int i = 0; i < Maxnum; i++)
            {
                points.Add(i);
            }
        }
        int index = Random.Range(0, points.Count);
        int point = (int)points[index];
        points.RemoveAt(index);
        return point;
    }


    /// <summary>
    /// 初始化位置
    /// </summary>
    private void Hide()
    {

        for (int i = 0; i < obstaclseparents.Length; i++)
        {
            for (int j = 0; j < obstacles[i].Length; j++)
            {
                obstacles[i][j].SetActive(false);
            }
        }
    }

    private void Createjinbi(int index)
    {
        #region 生成金币

        // Only inactive slots are candidates, and right after Hide that is every slot. The pickup
        // keeps the prefab's own height.
        List<Vector3> vector3s = new List<Vector3>();
        for (int i = 0; i < obstacles[index].Length; i++)
        {
            if (!obstacles[index][i].activeInHierarchy)
            {
                vector3s.Add(obstacles[index][i].transform.position);
            }
        }

        GameObject G = Instantiate(CenterFPU.Getinstance.jinbi);
        Vector3 jinbiPosition = vector3s[Random.Range(0, vector3s.Count)];
        G.transform.position = new Vector3(jinbiPosition.x, G.transform.position.y, jinbiPosition.z);
        G.SetActive(true);
        G.GetComponent<DropItem>().init("gold", 1);
        #endregion
    }


}
