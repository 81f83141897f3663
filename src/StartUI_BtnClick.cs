/*
 * Start-screen button handlers; each plays the click sound. Starting the game counts a login and
 * loads MainUI through the loading panel, while Info opens the info panel.
 */
using UnityEngine;

public class StartUI_BtnClick : MonoBehaviour {
    [SerializeField]
    private  StartUI_Info infopanel;
    [SerializeField]
    private LoadingPanel loadingpanel;
    private void Init()
    {
        Player.GetInstance().GameLoginCoutAdd();
    }
   public void StartGame()
    {
        Player.GetInstance().AudioPlay("dianjianniu");
        Init();
        loadingpanel.Startloading("MainUI");
    }
    public void Info()
    {
        Player.GetInstance().AudioPlay("dianjianniu");
        infopanel.Show();
    }
}
