/// File SpeedManager.cs
/// desc manage speed using in Hurdle game

using UnityEngine;

public class SpeedManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; other scripts read speed and dash state through it.
	/// </summary>
	public static SpeedManager m_pIns;
	/// <summary>
	/// dashStateLogic reads the sign of the stored state when a dash ends. A positive value kills
	/// the role through EnterRealDeath, a negative value turns coin attraction off, and 0 does
	/// neither.
	/// </summary>
	public static class SPEED_TYPE { public const int DASH_CLASS_COMMON = 0, DASH_CLASS_REINFORCE = -1; }//StartDash的_dashState：0为正常dash，负数为被动dash(结束时关闭吸金币)
	public static float REVIVE_TEST_SPEED = 1.5f;
	public static float REVIVE_REDUCE_SPEED = 0.3f;
	/// <summary>
	/// Added to speed for each second of play through ChangeSpeed, so outside a dash it takes 500
	/// seconds to climb from 1 to 2.
	/// </summary>
	public static float m_spDelta = 0.002f;

	public static float MIN_SPEED = 1f;
	public static float MAX_SPEED = 2f;
	public static float DASH_SPEED = 3f;
	private static float COLOR_SPEED = 2.5f;

	/// <summary>
	/// Global speed factor multiplied into run speeds. Outside a dash, ChangeSpeed keeps it between
	/// MIN_SPEED and MAX_SPEED.
	/// </summary>
	public float _speed = MIN_SPEED;
	public float speed
	{
		get
		{
			return _speed;
		}

		set
		{
			_speed = value;
		}
	}

	private float dashTimer = 0f;
	/// <summary>
	/// The speed to fall back to when the dash ends, capped at MAX_SPEED.
	/// </summary>
	private float dashStartSpeed = 0f;
	private float dashEndAddedSpeed = 0;//修复dash时得到的附加速度

	private Renderer[] m_ModelRendererArray = null;		/// model's render component
	public Texture[] m_RageTexArray; 					/// texture used in dashing
	[HideInInspector]
	public Texture[] m_NormalTexArray = null;
	[HideInInspector]
	public Shader[] m_NormalShaderArray = null;
	public Color[] m_NormalColorArray = null;
	public GameObject[] m_RageEffectList;

	bool m_bEnable = false;
	public float m_DashTime = 0f;

	private float m_HeadBoostDis = 0f;
	private bool m_bEnableHeadBoost = false;

	/// <summary>
	/// Per-second colour change during the dash fade. Its sign flips so the colour pulses between
	/// about 0.3 and 1.
	/// </summary>
	private float m_colorSpeed = -COLOR_SPEED;
	private Shader shader, shader2;

	private int dashState = 0;//dash的状态机,正数为吃了道具主动dash，负数的被动dash，0为正常dash

	/// <summary>
	/// 0 means the head boost starting distance has not been taken yet; after that it counts the
	/// frames of the boost.
	/// </summary>
	private int dashDistanceFlag = 0;

	private float dashDistance = 0;

	private void Awake()
	{
		m_pIns = this;

		//initialize the saving area for normal data when dashing
		m_NormalTexArray = new Texture[ 40 ];
		m_NormalShaderArray = new Shader[ 40 ];
	}

	public void Pause( bool bPause )
	{
		m_bEnable = !bPause;
	}

	// Use this for initialization
	private void Start ()
	{
        for ( int i = 0; i < m_RageEffectList.Length; i ++ )
        {
            m_RageEffectList[i].GetComponent< Renderer >().enabled = false;
        }

		shader = Shader.Find("Transparent/Diffuse");
		shader2 = Shader.Find ("Transparent/Cutout_Cullnone");
	}

	/// append the model's renderers into the renderer list in SpeedManager,
	/// so renderer can do shading change
	public void SetRenderer( Renderer[] tRenders )
	{
		m_ModelRendererArray = null;
		// Copies the renderers, so later changes to the caller's array have no effect here.
		m_ModelRendererArray = new Renderer[tRenders.Length];
		for ( int i = 0; i < tRenders.Length; i ++ )
		{
			m_ModelRendererArray[i] = tRenders[i];
		}
	}
    
    /// clear the saved normal textures and shaders
	private void ClearNormalData()
	{
		for( int i = 0; i < m_NormalTexArray.Length; i ++ )
		{
			m_NormalTexArray[i] = null;
		}
		for( int i = 0; i < m_NormalShaderArray.Length; i ++ )
		{
			m_NormalShaderArray[i] = null;
		}
	}

	/// reset SpeedManager's speed to minimal speed and giving the
	/// Hurdle's status between on and off.
	public void Reset( bool able )
	{
		dashDistanceFlag = 0;
		dashState = 0;
		SetEnable( able );
		speed = SpeedManager.MIN_SPEED;
		// Also resets the accelerate and bounce tricks.
		AccelerateTrickLogic.m_pIns.Reset();
		BounceTrickLogic.m_pIns.Reset();
	}

	/// make normal data renders normal
	public void SetEnable( bool able )
	{
		m_bEnable = able;
		// Ends any dash look: restores the saved materials if a backup exists and hides the rage
		// effects.
		this.RenderEndDash();
		m_bEnableHeadBoost = false;
		for ( int i = 0; i < m_RageEffectList.Length; i ++ )
		{
			m_RageEffectList[i].GetComponent< Renderer >().enabled = false;
		}
	}

	private bool lockSpeedFlag = false;
	public void ChangeSpeed( float speedDownEx )
	{
		// While LockSpeed is active, gradual changes are ignored. Direct assignments to speed
		// elsewhere still apply.
		if (lockSpeedFlag)
		{
			return;
		}
		speed += speedDownEx;

		// During a dash, the delta is added a second time while speed is below MAX_SPEED and no
		// clamp applies, so 1.5 plus 0.002 becomes 1.504. Outside a dash the result is clamped, so
		// 1.999 plus 0.002 becomes 2.
		if( RoleControl.m_pIns.m_bDash )
		{
			if( speed < SpeedManager.MAX_SPEED )
			{
				speed += speedDownEx;
				if( speed >= SpeedManager.MAX_SPEED )
				{
					Debug.Log("Reach Max Speed");
				}
			}
		}
		else
		{
		    if ( speed < SpeedManager.MIN_SPEED )
				speed = SpeedManager.MIN_SPEED;
		    else if( speed > SpeedManager.MAX_SPEED )
				speed = SpeedManager.MAX_SPEED;
		}
	}

	/// logic func in each loop
	private void Update ()
	{
		if ( false == m_bEnable )
			return;

		// Dash progress runs before the tutorial check, so dashes still advance and end during the
		// tutorial while the gradual increase does not.
		if ( RoleControl.m_pIns.m_bDash )
		{
			if( m_bEnableHeadBoost )
				ProcHeadBoostDash();
			else
				ProcNormalDash();
		}
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        
		ChangeSpeed( SpeedManager.m_spDelta * Time.deltaTime );
	}


	private void dashStateLogic()
	{
		// Positive states are cleared after killing the role; negative states are kept as they
		// are.
		if (dashState > 0)
		{
			dashState = 0;
			RoleControl.m_pIns.EnterRealDeath(DEATH_TYPE.BLOCK);
		}
		else if (dashState < 0)
		{
			RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
		}
	}

	public void HeadBoost( float distance, int _dashState = 0 )
	{
		startDash();
		// Both ways of starting a dash record the speed to return to before changing anything,
		// capped at MAX_SPEED.
		this.dashStartSpeed = this.speed + this.dashEndAddedSpeed;
		if( this.dashStartSpeed > SpeedManager.MAX_SPEED )
			this.dashStartSpeed = SpeedManager.MAX_SPEED;

		// A head boost ends by distance travelled, not by time.
		m_HeadBoostDis = distance;
		m_bEnableHeadBoost = true;
		this.RenderBeginDash();
		CameraFocus.m_pIns.StartShakeFollow( 2f );
		dashState = _dashState;
	}

	private void startDash()
	{
		// Starting a dash first stops any bounce or accelerate trick.
		if( RoleControl.m_pIns.BeInBounceState )
		{
			BounceTrickLogic.m_pIns.StopBounce();
		}
		if( RoleControl.m_pIns.BInAccelerateState )
		{
			AccelerateTrickLogic.m_pIns.StopAccelerate();
		}
	}

	public void AddDashDis( float _deltaDashDis )
	{
		m_HeadBoostDis += _deltaDashDis;
	}

	/// start dash according to the dash time
	public void StartDash( float dashTime, int _dashState = 0 )
	{
		//do nothing when headbooster is on
		if ( m_bEnableHeadBoost )
			return;
		startDash();
		this.dashStartSpeed = this.speed + this.dashEndAddedSpeed;
		if( this.dashStartSpeed > SpeedManager.MAX_SPEED )
			this.dashStartSpeed = SpeedManager.MAX_SPEED;

		m_DashTime = dashTime;
		RenderBeginDash();
		CameraFocus.m_pIns.StartShakeFollow( 2f );
		dashState = _dashState;
	}
	public void AddDashTime( float _deltaDashTime )
	{
		m_DashTime += _deltaDashTime;
	}

	public void RenderBeginDash()
	{
        // Returns if a dash is already running, so the saved normal materials are not overwritten
        // with the rage ones.
        if ( RoleControl.m_pIns.m_bDash )
            return;

        Shadow.m_pIns.SetRenderEnable( false );

		// The backup has to run before m_bDash is set, because it reads the model's current
		// materials.
		this.backUpBeforeDash();

        for ( int i = 0; i < m_RageEffectList.Length; i++ )
        {
            m_RageEffectList[i].GetComponent< Renderer >().enabled = true;
        }

		//set model into rage mode
		RoleControl.m_pIns.m_bDash = true;
		RoleControl.m_pIns._event_Animation_End();

		RoleControl.m_pIns.SetAnimSpeedRation( 1.25f );
		RoleControl.m_pIns.PlayRunAnim();

		SceneBuilder.m_pIns.EnableHelpCollider( true );
	}

	private void backUpBeforeDash()
	{
		SwitchRoleTextureLogic.m_pIns.BeforeDash();
		int tCounter = 0;
		// tCounter numbers materials across all renderers in order. restoreAfterDash walks the
		// same order, so the renderer list must not change between the two calls.
		for ( int i = 0; i < m_ModelRendererArray.Length; i++ ) 
		{
			Renderer tRender = m_ModelRendererArray[i];
			if (null == tRender)
			{
				continue;
			}
			for ( int j = 0; j < tRender.materials.Length; j ++ )
			{
				m_NormalShaderArray[tCounter] = tRender.materials[j].shader;
				m_NormalTexArray[tCounter] = tRender.materials[j].mainTexture;
				tRender.materials[j].shader = shader;
				// The rage texture is chosen by the material's index within its renderer, so
				// m_RageTexArray needs as many entries as the largest material count of any
				// renderer.
				tRender.materials[j].mainTexture = m_RageTexArray[j];
				if( tRender.materials[j].HasProperty( "_Color" ) )
				{
					// m_NormalColorArray comes from the Inspector and needs a slot for every
					// material counted. Only materials with _Color save or restore a colour, and
					// they are drawn half-transparent white during the dash.
					m_NormalColorArray[tCounter] = tRender.materials[j].color;
					tRender.materials[j].color = new Color( 1f, 1f, 1f, 0.5f );
				}
				tCounter ++;
			}
		}
	}

	private void restoreAfterDash()
	{
		int tCounter = 0;
		for ( int i = 0; i < m_ModelRendererArray.Length; i++ ) 
		{
			Renderer tRender = m_ModelRendererArray[i];
			if (tRender == null)
			{
				continue;
			}
			
			for ( int j = 0; j < tRender.materials.Length; j ++ )
			{
				tRender.materials[j].shader = m_NormalShaderArray[ tCounter ];
				tRender.materials[j].mainTexture = m_NormalTexArray[ tCounter ];
				if( tRender.materials[j].HasProperty( "_Color" ) )
				{
					tRender.materials[j].color = m_NormalColorArray[ tCounter ];
				}
				tCounter ++;
			}
		}
	}

	/// end dashing and restore
	public void RenderEndDash()
	{
		dashTimer = 0f;

		RoleControl.m_pIns.m_bDash = false;

        Shadow.m_pIns.SetRenderEnable( true );

		// An empty first slot means no backup was taken, so the materials, speed and help collider
		// are left alone.
		if ( m_NormalShaderArray[0] == null )
			return;

		this.restoreAfterDash();

		this.speed = this.dashStartSpeed;
        this.ClearNormalData();

		SceneBuilder.m_pIns.EnableHelpCollider( false );
	}

	private void ProcHeadBoostDash()
	{
		// Distance is measured from the run length recorded on the first boost frame.
		if(dashDistanceFlag == 0)
		{
			dashDistance = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
		}
		dashDistanceFlag ++;
		float tDis = RoleRunLogic.m_pIns.CurStatisticsInfo.Length - dashDistance;

		// Past the distance the dash ends. Within DASH_STOP_DIS_TIP of it the look fades back.
		// Otherwise speed rises by 1 per second up to DASH_SPEED, for example from 1.5 to 3 in 1.5
		// seconds.
		if( tDis > m_HeadBoostDis )
		{
			dashDistanceFlag = 0;
			this.RenderEndDash();
			m_bEnableHeadBoost = false;
			dashStateLogic();
		}
		else if( tDis > m_HeadBoostDis - Common.DASH_STOP_DIS_TIP )
		{
			this.commonLogic4Dash();
		}
		else if( this.speed < SpeedManager.DASH_SPEED )
		{
			this.speed += Time.deltaTime;
		}
	}

	private void commonSpeedLogic4Dash()
	{
		// Eases speed down by 2 per second toward the start speed, hides the rage effects and sets
		// the animation speed back to 1.
		if( this.speed > this.dashStartSpeed )
		{
			this.speed -= 2f * Time.deltaTime;
		}
		for( int i = 0; i < m_RageEffectList.Length; i ++ )
        {
			m_RageEffectList[ i ].GetComponent< Renderer >().enabled = false;
        }
		RoleControl.m_pIns.SetAnimSpeedRation( 1f );
	}

	private void commonRenderLogic4Dash()
	{
		for ( int i = 0; i < this.m_ModelRendererArray.Length; i ++ ) 
		{
			Renderer tRender = this.m_ModelRendererArray[i];
			if (null == tRender)
			{
				continue;
			}
			for ( int j = 0; j < tRender.materials.Length; j ++ )
			{
				Color tColor = tRender.materials[j].color;
				// A single m_colorSpeed is shared by every material, so whichever material crosses
				// a limit first flips the direction for all of them.
				if( tColor.g >= 1.0f && m_colorSpeed > 0 )
				{
					m_colorSpeed = -m_colorSpeed;
				}
				else if( tColor.g < 0.3f && m_colorSpeed < 0 )
				{
					m_colorSpeed = -m_colorSpeed;
				}
				// With the starting value of -2.5, each channel falls 2.5 per second until green
				// drops under 0.3, then rises until green reaches 1.
				tColor.r += m_colorSpeed * Time.deltaTime;
				tColor.r = Mathf.Clamp( tColor.r, 0f, 1f );
				tColor.g += m_colorSpeed * Time.deltaTime;
				tColor.g = Mathf.Clamp( tColor.g, 0f, 1f );
				tColor.b += m_colorSpeed * Time.deltaTime;
				tColor.b = Mathf.Clamp( tColor.b, 0f, 1f );
				tRender.materials[j].color = tColor;
			}
		}
	}

	private void commonLogic4Dash()
	{
		this.commonSpeedLogic4Dash();
		this.commonRenderLogic4Dash();
	}

	private void ProcNormalDash()
	{
		//dash logic, set parameters
		dashTimer += Time.deltaTime;
		// Past the dash time the dash ends. In the last DASH_STOP_TIP seconds, speed is held at
		// the start speed while the look fades. Before that, speed climbs 1 per second up to
		// DASH_SPEED.
		if( dashTimer > m_DashTime )
		{
			this.RenderEndDash();
			dashStateLogic();
		}
		else if( dashTimer > m_DashTime - Common.DASH_STOP_TIP )
		{
			this.commonLogic4Dash();
			this.speed = this.dashStartSpeed;
		}
		else if( this.speed < SpeedManager.DASH_SPEED )
		{
			this.speed += Time.deltaTime;
		}
	}

	public void EndDashImmediately()
	{
		// A dash time of zero makes the next normal-dash step end the dash; it has no effect on a
		// head boost.
		this.m_DashTime = 0f;
	}

	public void BeforeBillingSuit()
	{
		// Puts back the saved materials and clears the backup without ending the dash.
		// AfterBillingSuit then saves the current materials and applies the rage look again,
		// whether or not a dash is running.
		if( m_NormalShaderArray[0] == null )
			return;

		this.restoreAfterDash();
		this.ClearNormalData();
	}

	public void AfterBillingSuit()
	{
		backUpBeforeDash();
	}

	public void LockSpeed(float _speed)
	{
		// Saves the current speed in BackSpeed and fixes speed to the given value until
		// UnLockSpeed; only ChangeSpeed honours the lock.
		lockSpeedFlag = true;
		BackSpeed = speed;
		speed = _speed;
	}
	public void UnLockSpeed()
	{
		// Does nothing unless the speed is locked.
		if (!lockSpeedFlag)
		{
			return;
		}
		lockSpeedFlag = false;
		speed = BackSpeed;
	}

	public float BackSpeed = 0;
}
