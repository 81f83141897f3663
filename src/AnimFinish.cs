/*
 * Drives an orbiting camera while a finishing animation plays, and reports when that animation
 * state ends. Enabling the object resets the orbit and schedules a CenterFPU camera switch. Each
 * physics step then advances the orbit and checks layer 0 of the animator, calling animFinish once
 * the state no longer matches animname. Pause and Continue freeze and resume the animator and all
 * child particle systems and schedule further timed calls. Away reverses the direction in which
 * the camera distance moves.
 */
using UnityEngine;

public class AnimFinish : MonoBehaviour {

    public string animname;
    public Animator anim;
    private AnimatorStateInfo animinfo;
    public Transform _targetTrans;
    public Transform _camTrans;
    ParticleSystem[] _ps;
    /// <summary>
    /// True from OnEnable until animFinish; FixedUpdate does nothing while it is false.
    /// </summary>
    bool isstart;
    private float _angleY;
    /// <summary>
    /// The local Z that _posZ eases toward; Away changes it from -10 to -15.
    /// </summary>
    private float _posZdistance = -10f;
    private float _posZ;
    public float _pauseTime;
    bool Isaway = false;
    void Start()
    {
        _ps = GetComponentsInChildren<ParticleSystem>();
        _angleY = 180;
        _posZ = -15f;
    }
	
	
	void FixedUpdate () {
	    if(isstart)
        {
            CamAnim();
            animinfo = anim.GetCurrentAnimatorStateInfo(0);
            // Checked every step, so the finish fires on the first step whose state name differs,
            // including during a transition out of the state.
            if (!animinfo.IsName(animname))
            {
                animFinish();
                            }
        }
	}

    public void animFinish()
    {
        isstart = false;
        CenterFPU.Getinstance.SkilFinalAnimfinish();
    }

    void test()
    {
        CenterFPU.Getinstance.Cameraswitch(4);
    }
    private void OnEnable()
    {
        isstart = true;
        _angleY = 180;
        _posZ = -15f;
        _posZdistance = -10f;
        Isaway = false;
        Invoke("test", 1.8f);
    }

    private void Pause()
    {
        anim.speed = 0;
        for (int i = 0; i < _ps.Length; i++)
        {
            _ps[i].Pause();
        }
        Invoke("Continue", 1.8f);
        Invoke("Away",1.2f);
  
    }
    private void Continue()
    {
        anim.speed = 1;
        for (int i = 0; i < _ps.Length; i++)
        {
            _ps[i].Play();
        }
        Invoke("test",0.2f);
    }
    private void Away()
    {
         _posZdistance = -15f;
        Isaway = true;
    }
    void CamAnim()
    {
        // The angle grows 2 degrees per physics step from 180; once it passes 358 (90 steps) the
        // camera is no longer placed, though _posZ keeps changing.
        _angleY += 2;
        if (!Isaway)
        {
            // Before Away, _posZ moves from -15 toward -10 by 0.2 per step (25 steps); after Away
            // it moves back toward -15 by 0.02 per step.
            if (_posZ  < _posZdistance)
            {
                _posZ += 0.2f;
            }
        }
        else
        {
            if (_posZ >_posZdistance)
            {
                _posZ -= 0.02f;
            }
        }
        if (_angleY > 358)
        {
            return;
        }
         Quaternion roat = Quaternion.Euler(0, _angleY, 0);
            Vector3 pos = roat*(new Vector3(0, 2.5f, _posZ)) + _targetTrans.position;
            _camTrans.rotation = roat;
            _camTrans.position = pos;
            _camTrans.LookAt(new Vector3(_targetTrans.position.x, 2, _targetTrans.position.z));
    }


}
