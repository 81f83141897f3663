/*
 * Plays sound effects and background music on two separate AudioSource components, looking up
 * clips by name in the audios array. A third source holds a looping warning sound that is started
 * and stopped by activating its GameObject. Playback by name only happens while Player's Musichave
 * flag is set, and the object persists across scene loads.
 */
using UnityEngine;

public class AudioMange : MonoBehaviour { 
   public AudioSource audiosouce;
    public AudioClip[] audios;
    public AudioSource BGMAudiosouce;

    public AudioSource notimesouce;
	void Start () {
        DontDestroyOnLoad(gameObject);
	}

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="name"></param>
    public void Play(string name)
    {
        // Requesting "notime" while that clip is already assigned only re-enables looping and does
        // not restart it.
        if(audiosouce.clip!=null)
        {
            if (audiosouce.clip.name == "notime" && name == "notime")
            {
                audiosouce.loop = true;
                return;
            }
           
        }
       

        // Looping is cleared first so that any other clip plays once; only "notime" loops.
        audiosouce.loop = false;
        
        if (name == "notime")
        {
            audiosouce.loop = true;
        }
        if (Player.GetInstance().Musichave)
        {
            // The loop does not stop at the first match, so if several clips share a name the last
            // one ends up playing; nothing plays when no name matches.
            for (int i = 0; i < audios.Length; i++)
            {
                if (audios[i].name == name)
                {
                    audiosouce.clip = audios[i];
                    audiosouce.Play();
                }
            }
        }

    }
    public void AudioPlayLoopStop()
    {
        audiosouce.loop = false;
    }

    /// <summary>
    /// Restarts both sources with their current clips, skipping any source without a clip.
    /// </summary>
    public void Play()
    {
        if(audiosouce.clip!=null)
        audiosouce.Play();
        if(BGMAudiosouce.clip!=null)
        BGMAudiosouce.Play();
    }
    public void Stop()
    {
        audiosouce.Stop();
        BGMAudiosouce.Stop();
    }

    /// <summary>
    /// 播放BGM
    /// </summary>
    /// <param name="BGMname"></param>
    public void BGMPlay(string BGMname)
    {
        if (Player.GetInstance().Musichave)
        {
            for (int i = 0; i < audios.Length; i++)
            {
                if (audios[i].name == BGMname)
                {
                    BGMAudiosouce.clip = audios[i];
                    BGMAudiosouce.Play();
                }
            }
        }
    }

    public void Bgmvolume(float volume)
    {
        BGMAudiosouce.volume = volume;
    }
    public void NotimePlayer()
    {
        // The active-state check keeps repeated calls from restarting the sound.
        if(notimesouce.gameObject.activeInHierarchy==false)
        {
            notimesouce.gameObject.SetActive(true);
            notimesouce.Play();
        }
    }
    public void NoTimeStop()
    {
        if(notimesouce.gameObject.activeInHierarchy==true)
        {
            notimesouce.Stop();
            notimesouce.gameObject.SetActive(false);
        }
    }
}
