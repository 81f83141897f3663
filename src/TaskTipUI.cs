using UnityEngine;

/// <summary>
/// 任务提示: the story stage's goal and its progress. Type 1 score, 2 fragments, 3 monster kills,
/// 4 boss (its health left in percent); -1 is no goal and hides the tip. tips holds one object per
/// type, in that order, each with the UILabel that shows the progress.
/// </summary>
public class TaskTipUI : MonoBehaviour {
    [SerializeField]
    private GameObject[] tips;
    private UILabel label;
    private int target;

    public void init(int type, int target)
    {
        this.target = target;
        init(type);
    }

    public void init(int type)
    {
        if (type == -1)
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }
        for (int i = 0; i < tips.Length; i++)
        {
            NGUITools.SetActive(tips[i], i == type - 1);
        }
        label = tips[type - 1].GetComponent<UILabel>();
        switch (type)
        {
            case 1:
                scoreupdate(0);
                break;
            case 2:
                suipianupdate(0);
                break;
            case 3:
                monsterkillnumupdate(0);
                break;
            case 4:
                bosshudupdate(100);
                break;
        }
    }

    public void scoreupdate(int score)
    {
        label.text = score + "/" + target;
    }

    public void suipianupdate(int num)
    {
        label.text = num + "/" + target;
    }

    public void monsterkillnumupdate(int num)
    {
        label.text = num + "/" + target;
    }

    public void bosshudupdate(int hud)
    {
        label.text = hud + "%";
    }
}
