using UnityEngine;

/// <summary>
/// The table loader of LoadChaoRen, for the tables loaded by LoadCar, LoadWeapon, Loadtask and
/// LoadCheck: rows are split on '\r' and cells on ','.
/// </summary>
public class LoadTable : MonoBehaviour {

    private string[][] Array;

    protected void Load(string tablename)
    {
        //加载文本资源  
        TextAsset textasset = Resources.Load(tablename, typeof(TextAsset)) as TextAsset;
        string[] lines = textasset.text.Split('\r');
        //初始化数组  
        Array = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            Array[i] = lines[i].Split(',');
        }
    }

    public string GetDataByRowAndCol(int nRow, int nCol)
    {
        if (Array.Length <= 0 || nRow < 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        if (nCol < 0 || nCol >= Array[nRow].Length)
        {
            return string.Empty;
        }
        return Array[nRow][nCol];
    }

    public int GetSize()
    {
        return Array.Length;
    }
}
