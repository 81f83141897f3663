/*
 * Chooses a background track when the scene starts, based on the enum value set on this component,
 * and passes the track name and volume to the Player singleton. Each gameplay scene uses volume
 * 0.4. The main scene plays its track at 0.3 after a 0.1 second delay through Invoke.
 */
using UnityEngine;

public class BGMinit : MonoBehaviour
{


    public enum SceneAudioType
    {
        Main,
        Scene01,
        Scene02,
        Scene03,
        Scene04
    }

    public SceneAudioType sceneaudiotype;
    void Start()
    {
        switch (sceneaudiotype)
        {
            case SceneAudioType.Main:
                // Invoke looks the method up by this string, so it must match the name of
                // mainScenePlay exactly.
                Invoke("mainScenePlay", 0.1f);
                break;
            case SceneAudioType.Scene01:
                Player.GetInstance().AudioPlayBgm("changjing1");
                Player.GetInstance().Bgmvolume(0.4f);
                break;
            case SceneAudioType.Scene02:
                Player.GetInstance().AudioPlayBgm("changjing2");
                Player.GetInstance().Bgmvolume(0.4f);
                break;
            case SceneAudioType.Scene03:
                Player.GetInstance().AudioPlayBgm("changjing3");
                Player.GetInstance().Bgmvolume(0.4f);
                break;
            case SceneAudioType.Scene04:
                Player.GetInstance().AudioPlayBgm("changjing4");
                Player.GetInstance().Bgmvolume(0.4f);
                break;
        }
    }

    void mainScenePlay()
    {
        Player.GetInstance().AudioPlayBgm("jiemianbeijing");
        Player.GetInstance().Bgmvolume(0.3f);
    }

}
