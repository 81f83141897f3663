/*
 * Holds several paths and returns a path's node positions set to a caller's height. Each path is a
 * parent Transform whose direct children named with the prefix pathnode are its nodes. Start
 * builds the node lists, so GetPathNode works only after it.
 */
using UnityEngine;
using System.Collections.Generic;
public class CarWayPoint : MonoBehaviour {

    public List<Transform> paths=new List<Transform>();


    private Dictionary<string, List<Transform>> pathnodes = new Dictionary<string, List<Transform>>();
	void Start () {

        for (int i = 0; i < paths.Count; i++)
        {
            List<Transform> templist = new List<Transform>();
            foreach (Transform t in paths[i])
            {
                if (t.name.StartsWith("pathnode"))
                {
                    templist.Add(t);
                }
            }
            // Keyed by the path's index as a string, matching the order of the paths list.
            pathnodes.Add(i.ToString(), templist);
        }
	}


    public Vector3[] GetPathNode(Vector3 p,params object[] args)
    {
        float distance;
        float temp = 10000;
        int pathindex=-1;
        // With no argument, picks the path whose first node is nearest to p in the xz plane. Paths
        // 10000 or more away are never chosen and give null. Each path needs at least one node
        // here.
        if (args.Length <= 0)
        {
            for (int i = 0; i < paths.Count; i++)
            {

                distance = Mathf.Abs(Vector2.Distance(new Vector2(pathnodes[i.ToString()][0].position.x, pathnodes[i.ToString()][0].position.z), new Vector2(p.x, p.z)));
                if (distance < temp)
                {
                    temp = distance;
                    pathindex = i;
                }
            }
        }
        else
        {
            // A given index must be a boxed int.
            pathindex = (int)args[0];
        }
        if (paths.Count <= 0 || pathindex < 0)
        {
            return null;
        }
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < pathnodes[pathindex.ToString()].Count; i++)
        {
            // Node y is replaced by p.y so the route stays at the caller's height.
            points.Add(new Vector3(pathnodes[pathindex.ToString()][i].position.x, p.y, pathnodes[pathindex.ToString()][i].position.z));
        }
        return points.ToArray();
    }
}
