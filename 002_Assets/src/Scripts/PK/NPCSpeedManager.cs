/*
 * Drives one NPC's run speed and its dash look. Each unpaused frame, Update advances any active
 * dash, then drifts speed up by m_spDelta per second. A dash is either timed (StartDash) or
 * distance-based (HeadBoost, which blocks StartDash until it ends). renderBeginDash stores every
 * material's shader, texture and colour and swaps in a half-transparent rage look. renderEndDash
 * puts them back once and resets speed to the value captured when the dash began. LockSpeed
 * freezes speed until UnLockSpeed restores it.
 */
using UnityEngine;

public class NPCSpeedManager : MonoBehaviour 
{
	public static float m_spDelta = 0.003f;
	public static float MIN_SPEED = 1.0f;
	public static float MAX_SPEED = 2.0f;
	public static float DASH_SPEED = 1.6f;
	private static float COLOR_SPEED = 2.5f;

	private float dashTimer;
	private float dashStartSpeed;
	private float dashEndAddedSpeed;

	public Renderer[] m_ModelRendererArray;

	public Texture[] m_RageTexArray;
	public Texture[] m_NormalTexArray;
	public Shader[] m_NormalShaderArray;
	public Color[] m_NormalColorArray;
	public GameObject[] m_RageEffectList;

	public float m_DashTime = 0.0f;
	
	private float m_HeadBoostDis = 0.0f;
	private bool disDashState = false;

	public PKControl ThisNPCControl;
	
	public float speed = MIN_SPEED;
	
	private Shader shader;
	private Shader shader2;
	private float m_colorSpeed = -COLOR_SPEED;

	private int dashDistanceFlag = 0;
	private float dashDistance;

    //lockSpeed
    private bool lockSpeedFlag = false;
    public float BackSpeed = 0f;
	void Awake()
	{
		// Takes the hero renderers from the sibling NPCRoleAnimEvent, so that component must be on
		// the same object.
		setRenderer(((NPCRoleAnimEvent)GetComponent(typeof(NPCRoleAnimEvent))).m_HeroRenderers);
	}

	void Start () 
	{
		shader = Shader.Find ("Transparent/Diffuse");
		shader2 = Shader.Find ("Transparent/Cutout_Cullnone");
	}

	void setRenderer(System.Collections.Generic.List<Renderer> tRenders)
	{
		m_ModelRendererArray = null;
		m_ModelRendererArray = new Renderer[tRenders.Count];
		
		for( int i = 0; i < tRenders.Count; ++i)
		{
			m_ModelRendererArray[i] = tRenders[i];
		}
	}

	void clearNormalData()
	{
		for( int i = 0; i < m_NormalTexArray.Length; ++i)
		{
			m_NormalTexArray[i] = null;
		}
		for( int i = 0; i < m_NormalShaderArray.Length; ++i)
		{
			m_NormalShaderArray[i] = null;
		}
	}
	
	/// <summary>
	/// SetEnable already clears BeInDash through renderEndDash, so speed is back at MIN_SPEED with
	/// any dash look undone.
	/// </summary>
	public void Reset()
	{
		dashDistanceFlag = 0;
		SetEnable();
		speed = MIN_SPEED;
		if( ThisNPCControl.BeInDash )
		{
			renderEndDash();
		}
	}
	
	public void SetEnable()
	{
		renderEndDash();
		disDashState = false;
		for( int i = 0; i < m_RageEffectList.Length; ++i )
		{
			ExUnity5.Renderer(m_RageEffectList[i]).enabled = false;
		}
	} 
	
	/// <summary>
	/// Outside a dash speed is clamped to MIN_SPEED..MAX_SPEED. At m_spDelta 0.003 per second,
	/// going from 1.0 to 2.0 takes about 333 seconds. Inside a dash the delta is added a second
	/// time while speed is below MAX_SPEED, and no clamp applies.
	/// </summary>
	public void ChangeSpeed(float speedDownEx)
	{
        if (lockSpeedFlag)
            return;

		speed += speedDownEx;
		
		//如果在加速状态
		if( ThisNPCControl.BeInDash)
		{
			if( speed < MAX_SPEED )
			{
				speed += speedDownEx;
			}
		}
		else
		{
			//否则速度恢复正常
			if( speed < MIN_SPEED )
			{
				speed = MIN_SPEED;
			}
			else if( speed > MAX_SPEED )
			{
				speed = MAX_SPEED;
			}
		}
	}
	
	void Update()
	{
		// While paused nothing moves, so neither dash timers nor the speed drift advance.
		if( GameUIController.m_pIns.m_PauseGame )
		{
			return;
		}

		if( ThisNPCControl.BeInDash )
		{
			if( disDashState)
			{
				procHeadBoostDash();
			}
			else 
			{
				procNormalDash();
			}

		}
		ChangeSpeed(m_spDelta * Time.deltaTime);
	}
	
	/// <summary>
	/// Unlike StartDash this does not check for a running dash; it sets the distance mode that
	/// Update follows from then on.
	/// </summary>
	public void HeadBoost(float distance)
	{
		disDashState = true;
		startDash();
		// dashStartSpeed, capped at MAX_SPEED, is the speed renderEndDash restores, so the boost
		// is undone once the dash ends.
		dashStartSpeed = speed + dashEndAddedSpeed;
		if( dashStartSpeed > MAX_SPEED)
		{
			dashStartSpeed = MAX_SPEED;
		}
		
		m_HeadBoostDis = distance;
		
		renderBeginDash();
	}

	void startDash()
	{
		if( ThisNPCControl.BInBounceState )
		{
			ThisNPCControl.CurBounceLogic.StopBounce();
		}
		if( ThisNPCControl.BInAccelerateState )
		{
			ThisNPCControl.CurAccLogic.StopAccelerate();
		}
	}
	public void AddDashDis(float _deltaDashDis)
	{
		m_HeadBoostDis += _deltaDashDis;
	}
	
	public void StartDash(float dashTime)
	{
		// A distance dash in progress takes priority; timed dash requests are ignored until it
		// ends.
		if( disDashState )
		{
			return;
		}

		startDash();
		
		dashStartSpeed = speed + dashEndAddedSpeed;
		
		if( dashStartSpeed > MAX_SPEED)
		{
			dashStartSpeed = MAX_SPEED;
		}
		
		// dashTimer is reset only in renderEndDash, so calling this mid-dash replaces the length
		// while the elapsed time keeps counting.
		m_DashTime = dashTime;
		
		renderBeginDash();
	}
	public void AddDashTime(float _deltaDashTime)
	{
		m_DashTime += _deltaDashTime;
	}
	
	void renderBeginDash()
	{
		// Already dashing: materials are not backed up again, so the stored originals stay the
		// real ones.
		if( ThisNPCControl.BeInDash )
		{
			return;
		}

		ThisNPCControl.CurShadow.SetRenderEnable(false);
		
		backUpBeforeDash();
		
		for( int i = 0; i < m_RageEffectList.Length; ++i )
		{
			ExUnity5.Renderer(m_RageEffectList[i]).enabled = true;
		}
		
		ThisNPCControl.BeInDash = true;
	}
	
	void backUpBeforeDash()
	{
		ThisNPCControl.CurRoleTextureLogic.BeforeDash();
		
		// noti is one flat index over all materials of all renderers, so the m_Normal* arrays need
		// at least that many slots. The rage texture, by contrast, is picked by the material's
		// position within its renderer.
		int noti = 0;
		for( int i = 0; i < m_ModelRendererArray.Length; ++i)
		{
			Renderer tRender = m_ModelRendererArray[i];
			if( tRender == null)
			{
				continue;
			}
			
			for( int k = 0; k < tRender.materials.Length; ++k)
			{
				m_NormalShaderArray[noti] = tRender.materials[k].shader;
				m_NormalTexArray[noti] = tRender.materials[k].mainTexture;
				
				tRender.materials[k].shader = shader;
				tRender.materials[k].mainTexture = m_RageTexArray[k];				
				
				if(tRender.materials[k].HasProperty("_Color"))
				{
					m_NormalColorArray[noti] = tRender.materials[k].color;
					tRender.materials[k].color = new Color(1f, 1f, 1f, 0.5f);
				}
				
				++noti;
			}
		}
	}
	
	void restoreAfterDash()
	{
		int noti = 0;
		for( int i = 0; i < m_ModelRendererArray.Length; ++i)
		{
			Renderer tRender = m_ModelRendererArray[i] as Renderer;
			
			if( tRender == null )
			{
				continue;
			}
			
			for( int k = 0; k < tRender.materials.Length; ++k)
			{
				tRender.materials[k].shader = m_NormalShaderArray[noti];
				tRender.materials[k].mainTexture = m_NormalTexArray[noti];
				
				if( tRender.materials[k].HasProperty("_Color") )
				{
					tRender.materials[k].color = m_NormalColorArray[noti];
				}
				++noti;
			}
		}
	}
	
	void renderEndDash()
	{
		dashTimer = 0.0f;
		ThisNPCControl.BeInDash = false;
		ThisNPCControl.CurShadow.SetRenderEnable(true);
		
		// A null first slot means nothing is backed up (clearNormalData ran or no dash began);
		// only the flag and shadow are reset, and speed is left alone.
		if( m_NormalShaderArray[0] == null )
            return;
		
		restoreAfterDash();
		
		speed = dashStartSpeed;
		
		clearNormalData();
	}
	
	void procHeadBoostDash()
	{
		// On the first frame of a distance dash the run length so far is recorded; tNowDis is the
		// distance covered since. With m_HeadBoostDis 50, covering 51 ends the dash.
		if( dashDistanceFlag == 0 )
		{
			dashDistance = PKLogic.m_pIns.CurNPCMap[ThisNPCControl.CurNPCType].CurStatisticsInfo.Length;
		}
		dashDistanceFlag++;
		float tNowDis =PKLogic.m_pIns.CurNPCMap[ThisNPCControl.CurNPCType].CurStatisticsInfo.Length - dashDistance;

		if( tNowDis > m_HeadBoostDis)
		{
			dashDistanceFlag = 0;
			
			renderEndDash();
			
			disDashState = false;
			
		} 
		else if( tNowDis > m_HeadBoostDis - Common.DASH_STOP_DIS_TIP)
		{
			commonLogic4Dash();
		}
		else if(	speed < DASH_SPEED)
		{
			// Below the stop window speed ramps at 1 per second up to DASH_SPEED, e.g. 1.2 reaches
			// 1.6 in 0.4 s.
			speed += Time.deltaTime;
		}
	}

	/// <summary>
	/// Brakes at 2 per second toward dashStartSpeed and hides the rage effects ahead of the dash
	/// end.
	/// </summary>
	void commonSpeedLogic4Dash()
	{
		if (speed > dashStartSpeed) 
		{
			speed -= 2.0f * Time.deltaTime;
		}
		
		for (int i = 0; i < m_RageEffectList.Length; ++i) 
		{
			ExUnity5.Renderer(m_RageEffectList[i]).enabled = false;
		}
	}

	/// <summary>
	/// One m_colorSpeed is shared by every material; it flips to rising when green drops below 0.3
	/// and to falling at 1.0, so at 2.5 per second a swing from 1.0 to 0.3 takes about 0.28 s,
	/// giving a flashing warning.
	/// </summary>
	void commonRenderLogic4Dash()
	{
		for (int i = 0; i < m_ModelRendererArray.Length; ++i) 
		{
			Renderer tRender = m_ModelRendererArray [i] as Renderer;
			
			if (tRender == null) 
			{
				continue;
			}
			
			for (int k = 0; k < tRender.materials.Length; ++k) 
			{			
				Color tColor = tRender.materials [k].color;
				
				if (tColor.g >= 1.0f && m_colorSpeed > 0) 
				{
					m_colorSpeed = -m_colorSpeed;
				} 
				else if (tColor.g < 0.3f && m_colorSpeed < 0) 
				{
					m_colorSpeed = -m_colorSpeed;
				}
				
				tColor.r += m_colorSpeed * Time.deltaTime;
				tColor.r = Mathf.Clamp (tColor.r, 0.0f, 1.0f);
				tColor.g += m_colorSpeed * Time.deltaTime;
				tColor.g = Mathf.Clamp (tColor.g, 0.0f, 1.0f);
				tColor.b += m_colorSpeed * Time.deltaTime;
				tColor.b = Mathf.Clamp (tColor.b, 0.0f, 1.0f);
				
				tRender.materials [k].color = tColor;
			}
		}
	}

	void commonLogic4Dash()
	{
		commonSpeedLogic4Dash();
		commonRenderLogic4Dash();
	}

	void procNormalDash()
	{
		dashTimer += Time.deltaTime;

		// In the last Common.DASH_STOP_TIP seconds the model flashes and speed is pinned to the
		// restore value.
		if (dashTimer > m_DashTime) 
		{
			renderEndDash ();
		} 
		else if (dashTimer > m_DashTime - Common.DASH_STOP_TIP) 
		{
			commonLogic4Dash();
			speed = dashStartSpeed;
		}
		else if (speed < DASH_SPEED) 
		{
			speed += Time.deltaTime;
		}
	}

    public void LockSpeed(float _speed)
    {
        lockSpeedFlag = true;
        // A second LockSpeed while locked stores the locked value in BackSpeed, and UnLockSpeed
        // then restores that.
        BackSpeed = speed;
        speed = _speed;
    }

    public void UnLockSpeed()
    {
        if (!lockSpeedFlag)
            return;

        lockSpeedFlag = false;
        speed = BackSpeed;
    }
}
