/*
 * Shows or hides a main-menu element, and only acts when ismainui is set. An element with an
 * Animator resets its start flag, plays an entrance sound, and after a delay chosen by the
 * object's name is enlarged. An element without an Animator but with a TweenRotation only has the
 * rotation switched on or off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using LitJson;

public class MainUI_AnimatorControl : MonoBehaviour {
    [SerializeField]
    private bool ismainui;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private TweenRotation TR;
    public void Show()
    {
        if (ismainui)
        {
            // The object is activated before StartCoroutine runs, because a coroutine cannot start
            // on an inactive object.
            gameObject.SetActive(true);
            if (anim != null)
            {
                anim.SetBool("start", false);
                if (gameObject.name == "1")
                {
                    // For example, an object named 2 waits 0.4 seconds; any name other than 1 or 2
                    // waits 0.1 seconds.
                    StartCoroutine(waittime("idle", 0.2f));
                }
                else if(gameObject.name == "2")
                {
                    StartCoroutine(waittime("idle", 0.4f));
                }
                else
                {
                    StartCoroutine(waittime("idle", 0.1f));
                }
                Audioplay();
            }
            else if (TR != null)
            {
                TR.GetComponent<TweenRotation>().enabled = true;
            }
        }
    }

    public void Hide()
    {
        if (ismainui)
        {
            // Deactivating the object also stops a pending waittime coroutine, so a quick Hide
            // skips the scale step.
            gameObject.SetActive(false);
            if (TR != null)
            {
                TR.GetComponent<TweenRotation>().enabled = false;
            }
        }
    }

    IEnumerator waittime(string type, float time)
    {
        yield return new WaitForSeconds(time);
        if (type == "idle")
        {
            anim.SetBool("start", false);
        }
        // The object's name must parse as an integer or int.Parse throws here. For names up to 5,
        // the scale becomes 1.3 on every axis.
        if (int.Parse(gameObject.name) <= 5)
        {
            gameObject.transform.localScale = Vector3.one * 1.3f;
        }
    }

    void Audioplay()
    {
        // Names outside 1 to 5 play no sound.
        switch (gameObject.name)
        {
            case "1":
                Player.GetInstance().AudioPlay("jiekechuchang");
                break;

            case "2":
                Player.GetInstance().AudioPlay("aisichuchang");
                break;

            case "3":
                 Player.GetInstance().AudioPlay("saiwenchuchang");
                break;

            case "4":
                 Player.GetInstance().AudioPlay("tailuochuchang");
                break;

            case "5":
                 Player.GetInstance().AudioPlay("zufeichuchang");
                break;
        }
    }

    static Dictionary<string, int> bq;
}
