/*
 * Indexes each path parent's children by name at Start, so a waypoint can look up its successor by
 * name. Paths are numbered from 1, so path m is paths[m-1]. All three getters return the same
 * position and give Vector3.zero when the path number is out of range or the name is missing.
 * Callers cannot tell that result from a real point at the origin.
 */
using UnityEngine;
using System.Collections.Generic;
public class WaypointMange : MonoBehaviour
{
    public Transform[] pathparents;
    List<Dictionary<string, Transform>> paths = new List<Dictionary<string, Transform>>();
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < pathparents.Length; i++)
        {
            Dictionary<string, Transform> path = new Dictionary<string, Transform>();
            foreach (Transform item in pathparents[i])
            {
                // Two children with the same name make Dictionary.Add throw.
                path.Add(item.name, item);
            }
            paths.Add(path);
        }
    }
    public Vector3 GetNextPoint(int curparentindex, string Nextname)
    {
        // The valid range is 1..pathparents.Length; for example, 1 reads paths[0].
        if (curparentindex <= pathparents.Length && curparentindex > 0)
        {
            if (paths[curparentindex-1].ContainsKey(Nextname))
            {
                return paths[curparentindex-1][Nextname].position;
            }

        }
        return Vector3.zero;

    }
	public Vector3 GetNextPoint_Left(int curparentindex, string Nextname)
	{
		if (curparentindex <= pathparents.Length && curparentindex > 0)
		{
			if (paths[curparentindex-1].ContainsKey(Nextname))
			{
				return paths[curparentindex-1][Nextname].position;
			}
			
		}
		return Vector3.zero;
		
	}
	public Vector3 GetNextPoint_Right(int curparentindex, string Nextname)
	{
		if (curparentindex <= pathparents.Length && curparentindex > 0)
		{
			if (paths[curparentindex-1].ContainsKey(Nextname))
			{
				return paths[curparentindex-1][Nextname].position;
			}
			
		}
		return Vector3.zero;
	}
}
