/*
 * Shows a posed character model. Awake registers the static instance and starts the "Idle" clip.
 * Start and ResetModelPosition both run init, which reactivates the model, places it at (0.36, -2,
 * 10) and clears the counters and the big-head flag; HidModel deactivates it. RandomChangePoss
 * crossfades to one of three Joke clips. ShowBigHead and HideBigHead slide the model up or down
 * along local y at SHOWSPEED units per second and flip m_bigheadShow at each end.
 */
using System;
using UnityEngine;
/// <summary>
/// 主角姿势跳乡
/// </summary>
public class RolePossAnimController : MonoBehaviour {

    public static RolePossAnimController m_pIns;

    public Animation m_Animation;

    void Awake()
    {
        m_pIns = this;
        
        if (m_Animation != null)
        {
            m_Animation.Play(animName_Default);
        }
    }
    
    void Start()
    {
        init();
    }

	private void init()
	{
        // Without an assigned Animation nothing is reset; HidModel and the big-head methods use
        // m_Animation directly, so they need it assigned.
        if (m_Animation == null)
        {
            return;
        }

        m_Animation.gameObject.SetActive(true);
		m_Animation.transform.localPosition = new Vector3(PosX, PosY, PosZ);
		m_TimeCounter = 0;
		m_ShowTimeCounter = 0;
		m_ExpressionTimeCounter = 0;
		m_bigheadShow = false;
	}
	
    public void ResetModelPosition()
    {
        init();
    }
	
	public void HidModel()
	{
		m_Animation.gameObject.SetActive(false);
	}

    private static readonly float POSS_CHANGE_TIME = 3.0f; //变姿势的触发时间
    private static readonly float SHOW_BIGHEAD_TIME = 2.0f; //大头出现的时间
    private static readonly float HIDE_BIGHEAD_TIME = 10f; //大头消失的时间
    private static readonly float EXPRESSION_CHANGE_TIME = 3.5f; //变表情的触发时间
    private static readonly float SHOWSPEED = 2.5f; //表演动画的缩放速度
    private static readonly float PosX = 0.36f;
    private static readonly float PosY = -2f;
    private static readonly float PosZ = 10;

    private static readonly String animName_Default = "Idle"; 

    private static readonly string animName_1 = "Joke1";
    private static readonly string animName_2 = "Joke2";
    private static readonly string animName_3 = "Joke3";
    
    private float m_TimeCounter = 0f;
    private float m_ShowTimeCounter = 0f;
    private bool m_bigheadShow = false;
    private float m_ExpressionTimeCounter = 0f;

    private void RandomChangePoss(Animation _animation)
    {
        if (_animation == null)
        {
            return;
        }
        // Integer Random.Range excludes its upper bound. With 4 clips, index is 3 and random is
        // 0..2, one of the three Joke cases; with 5 or more clips, values of 3 or above match no
        // case and no crossfade starts.
        int index = _animation.GetClipCount() - 1;
        int random = UnityEngine.Random.Range(0, index);
        //-1随机到 0
        switch (random)
        {
            case 0:
                _animation.CrossFade(animName_1);
                break;
            case 1:
                _animation.CrossFade(animName_2);
                break;
            case 2:
                _animation.CrossFade(animName_3);
                break;
        }
    }

    private void ShowBigHead()
    {
        // The variable called scale holds local y. Rising from -2 at 2.5 units/s, it passes 0.03
        // after about 0.81 s.
        var scale = m_Animation.transform.localPosition.y;
        scale += SHOWSPEED * Time.deltaTime;
        m_Animation.transform.localPosition = new Vector3(PosX, scale, PosZ);
        if (scale >= 0.03f)
        {
            m_bigheadShow = true;
        }
    }

    private void HideBigHead()
    {
        var scale = m_Animation.transform.localPosition.y;
        scale -= SHOWSPEED*Time.deltaTime;
        m_Animation.transform.localPosition = new Vector3(PosX, scale, PosZ);
        // Going back down from about 0.03 to -2 takes about 0.81 s, after which the show counter
        // restarts from zero.
        if (scale <= -2f)
        {
            m_bigheadShow = false;
            m_ShowTimeCounter = 0;
        }
    }
}
