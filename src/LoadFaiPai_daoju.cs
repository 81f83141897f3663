using UnityEngine;
using System;

/// <summary>
/// Loads the fanpai-daoju table once in Awake. Rows are split on '\r' only, so with '\r\n' line
/// ends every row after the header starts with '\n'.
/// </summary>
public class LoadFaiPai_daoju : MonoBehaviour {
    private string[][] Array;
    void Awake()
    {
        //加载文本资源  
        TextAsset textasset = Resources.Load("fanpai-daoju", typeof(TextAsset)) as TextAsset;
        string[] lines = textasset.text.Split('\r');
        //初始化数组  
        Array = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            Array[i] = lines[i].Split(',');
        }
    }
    /// <summary>
    /// A row or column out of range gives an empty string. Columns are bounded by the
    /// row's own width, so a short row such as the last, empty one gives it too.
    /// </summary>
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

    public string GetDataByIdAndName(int nId, string strName)
    {
        if (Array.Length <= 0)
        {
            return string.Empty;
        }
        int nRowSize = Array.Length;
        int nColSize = Array[0].Length;

        for (int nRow = 1; nRow < nRowSize; nRow++)
        {
            // Ids are matched together with that leading '\n'. For example, "id,hp\r\n7,50" makes
            // row 1 "\n7","50", so id 7 with column "hp" returns "50".
            string strId = string.Format("\n{0}", nId);

            if (Array[nRow][0] == strId)
            {
                for (int nCol = 0; nCol < nColSize; nCol++)
                {
                    if (Array[0][nCol] == strName)
                    {
                        return Array[nRow][nCol];

                    }

                }
            }
        }
        return string.Empty;
    }

    public string GetName(int num)
    {
        return string.Join(",", Array[num]);
    }
    public int GetSize()
    {
        return Array.Length;
    }
}
