/// File DeathControl.cs
/// desc control the role's status and its model's animation

using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class DeathControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to awaken is the one that DeathAnimEvent and other
	/// callers reach.
	/// </summary>
	public static DeathControl m_pIns;

	private CharacterController m_controller;
    /// <summary>
    /// Holds the flags returned by the last CharacterController.Move. IsGrounded, the vertical
    /// speed reset and the gravity step all read this value, so they see the contacts from the
    /// previous move.
    /// </summary>
    private CollisionFlags m_collisionFlags;
    public CharacterState m_characterState = CharacterState.Running;
    public bool m_bHorizontalMove = true;//whether can change run row
	public float m_runSpeed = 14.0f;
	
    /// <summary>
    /// Upward speed in units per second, added to the forward velocity each frame. jumpLogic sets
    /// it, ApplyGravity lowers it, and CallUpdate zeroes it when the model is low or touching
    /// anything.
    /// </summary>
    private float m_verticalSpeed = 0.0f;

	private Vector3 m_moveDirection = Vector3.zero;

	public bool m_bDash = true;

    private ROLE_ACTION m_nextAction = ROLE_ACTION.ACTION_NONE;

    /// <summary>
    /// While true, CallUpdate returns at once. Reset and MoveToFarAway set it and SpawnAtPosition
    /// clears it; the dead, injure and hurt calls also do nothing while it is set.
    /// </summary>
    [SerializeField]
    private bool m_Freeze = true;          /// whether the controller freezed


    /// <summary>
    /// Snap tolerance used by correct. switchRunWay declares its own local of 0.1 under the same
    /// name.
    /// </summary>
    private float deltaCondition = 0.00001f;
    private float m_gravity = 30.0f;
	/// <summary>
	/// Seconds that callSwitch waits before trying a lane change. jumpLogic sets the counter
	/// straight to this value to force a change when an obstacle blocks the way.
	/// </summary>
	private static readonly float timeLength = 5f;
    /// <summary>
    /// Side taken when leaving the middle lane: 1 goes left and any other value goes right. It is
    /// rerolled to 0 or 1 each time the middle lane is reached again.
    /// </summary>
    private int Pro = 1;
    /// <summary>
    /// True while switchRunWay is still gliding toward a new lane. correct skips its lane pull
    /// then, so the two do not fight over x.
    /// </summary>
    private bool inSwitchWay;
    /// <summary>
    /// Seconds accumulated since the last finished lane change. At or past timeLength, callSwitch
    /// calls switchRunWay every frame until the new lane is committed and this returns to 0.
    /// </summary>
    private float timeCounter4SwitchWay;
	//  collision object list
    public IList< GameObject > ObstacleLst = new List< GameObject >();
    /// <summary>
    /// Obstacles deactivated by the last HideObstacles(true), or null when nothing is hidden.
    /// </summary>
    IList< GameObject > obstacleBeforeLst = null;
    
	// Use this for initialization
	private void Awake() 
	{
        m_pIns = this;
        m_moveDirection = transform.TransformDirection(Vector3.forward);
		m_controller = GetComponent< CharacterController >();

		this.Reset();
	}

    /// move DeathGrim far away and reset its state
    public void Reset()
    {
        // Parks the model at the shared dead position and freezes it, so it neither moves nor
        // reacts until SpawnAtPosition.
        transform.position = Common.ROLE_DEAD_POS;
        transform.localRotation = Quaternion.identity;
        this.m_moveDirection = transform.TransformDirection(Vector3.forward);
        this.m_bDash = true;
        this.InitAnim();
        this.m_nextAction = ROLE_ACTION.ACTION_NONE;
        this.CurRunWay = ROW_TYPE.MIDDLE;
        this.timeCounter4SwitchWay = 0f;
        m_Freeze = true;
    }

    /// spawn DeathGrim in front of the role on the middle run way
    public void SpawnAtPosition( Transform trans )
    {
        m_Freeze = false;
        // The current road's shape type feeds the height correction applied below.
        RoadID tID = SceneBuilder.m_pIns.m_CurrentRoad.m_ID;
        RoadInfo tInfo = RoadInfoManager.GetSingleton().GetRoadInfo( tID );

        // Places it 55 units ahead of the role in z and 1.5 up, then forces x to 0, which is the
        // middle lane centre used by correct.
        transform.position = RoleControl.m_pIns.transform.position + new Vector3( 0f, 1.5f, 55f );
        transform.position = transform.position.SetX( 0 );
		this.CurRunWay = ROW_TYPE.MIDDLE;
		transform.rotation = trans.rotation;
        m_moveDirection = transform.forward;
        transform.position += new Vector3( 0, Common.CorrectHeight(tInfo.m_shapeType), 0 );
        // Casts down from y=100 for 120 units. The hit height is added to the current y rather
        // than assigned, so a ground hit at y=2 lifts the model a further 2 units.
        Ray ray = new Ray(new Vector3(transform.position.x, 100, transform.position.z), new Vector3(0, -1, 0));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 120))
        {
            transform.position += new Vector3(0, hit.point.y, 0);
        }
        this.m_bDash = true;
        this.InitAnim();
        this.m_nextAction = ROLE_ACTION.ACTION_NONE;
    }
    /// collect the active obstacles within 10 units behind DeathGrim
    private void countModelRenderLst()
    {
        // Builds a fresh list on every call, keeping only active obstacles whose z lies in the 10
        // units just behind this model; at z=100 that means strictly between 90 and 100.
        obstacleBeforeLst = new List<GameObject>();
        for (int i = 0; i < ObstacleLst.Count; i++)
        {
            if( !ObstacleLst[ i ].activeInHierarchy )
            	continue;
            if (ObstacleLst[i].transform.position.z < transform.position.z)
            {
                if (ObstacleLst[i].transform.position.z > transform.position.z - 10)
                {
                    obstacleBeforeLst.Add(ObstacleLst[i]);
                }
            }
        }
    }

    /// <summary>
    /// With true, deactivates the obstacles just collected. With false, reactivates the ones
    /// recorded by the last hide and forgets them, and does nothing if none were recorded.
    /// </summary>
    public void HideObstacles( bool _hide )
    {
        if (_hide)
        {
            this.countModelRenderLst();
            for (int i = 0; i < obstacleBeforeLst.Count; i++)
            {
                obstacleBeforeLst[i].SetActive(false);
            }
        }
        else
        {
            if (null != obstacleBeforeLst)
            {
                for (int i = 0; i < obstacleBeforeLst.Count; i++)
                {
                    obstacleBeforeLst[i].SetActive(true);
                }
                obstacleBeforeLst = null;
            }
        }
    }

    public void MoveToFarAway()
    {
        m_Freeze = true;
        this.transform.position = Common.ROLE_DEAD_POS;
    }

    /// set state to running
    public void InitAnim()
    {
        this.m_characterState = CharacterState.Running;
    }

	/// logic func executing in each loop
    public void CallUpdate()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        if ( m_Freeze ) 
            return; 

        if ( m_characterState == CharacterState.Dead )
        {
            // Once dead, the controller and its collider are switched off and stay off until
            // ActiveController is called.
            m_controller.GetComponent<Collider>().enabled = false;
            m_controller.enabled = false;
            return;
        }

        this.jumpLogic();

        // Below y 1.4, or after any contact in the last move, the vertical speed is dropped to 0.
        if( transform.position.y < 1.4f || m_collisionFlags != 0 )
        {
            m_verticalSpeed = 0f;
        }
        
        // Forward speed is scaled by the shared SpeedManager factor. With the default 14 and a
        // factor of 1.5 that is 21 units per second, before multiplying by the frame time.
        Vector3 speed = m_moveDirection * m_runSpeed * SpeedManager.m_pIns.speed + new Vector3( 0, m_verticalSpeed, 0);
        speed *= Time.deltaTime;

        m_collisionFlags = m_controller.Move( speed );
        this.callSwitch();

        // Gravity is applied only when the move touched nothing and the model is above y 1.4.
        if (m_collisionFlags == 0)
        {
            if( transform.position.y > 1.4f )
            {
                this.ApplyGravity();
            }
        }
        this.correct();
    }
    
    /// enable character controller
    public void ActiveController()
    {
        m_controller.GetComponent<Collider>().enabled = true;
        m_controller.enabled = true;
    }
    
    /// disable character controller
    public void DeactiveController()
    {
        m_controller.GetComponent<Collider>().enabled = false;
        m_controller.enabled = false;
    }

    /// get current run speed of DeathGrim
    public float getRoleSpeed()
    {
        // For example, a run speed of 14 with a factor of 2 gives 28.
        return this.m_runSpeed * SpeedManager.m_pIns.speed;
    }

    /// apply gravity
    private void ApplyGravity()
    {
        if (this.IsGrounded())
        {
            m_verticalSpeed = 0.0f;
        }
        else
        {
            m_verticalSpeed -= m_gravity * Time.deltaTime;
        }
    }

    /// check if the role collides the ground
    public bool IsGrounded()
    {
        // The flags come from the last Move call, so this reports whether that move touched
        // something below.
        return ( m_collisionFlags & CollisionFlags.CollidedBelow ) != 0;
    }

    /// calibrate the position of DeathGrim
    private void correct()
    {
        // Lane correction is skipped while a lane change is in progress.
        if ( inSwitchWay)
            return;

        // Lane centres are x = -2, 0 and 2. Outside the tolerance the model glides toward the
        // centre; inside it the model is snapped exactly.
        if ( CurRunWay == ROW_TYPE.LEFT )
        {
            if ( Mathf.Abs( transform.position.x + 2f ) > deltaCondition )
            {
                this.smothMove(- 2f);
            }
            else
            {
                transform.position = transform.position.SetX(- 2f);
            }
        }
        else if( CurRunWay == ROW_TYPE.RIGHT )
        {
            if( Mathf.Abs( transform.position.x - 2f ) > deltaCondition )
            {
                this.smothMove( 2f );
            }
            else
            {
                transform.position = transform.position.SetX( 2f );
            }
        }
        else
        {
            if ( Mathf.Abs( transform.position.x ) > deltaCondition )
            {
                this.smothMove( 0f );
            }
            else
            {
                transform.position = transform.position.SetX( 0f );
            }
        }
    }
	
	/// role jump up
    private void jumpLogic()
    {
        if (false == this.IsGrounded())
            return;
        // The probe always points along world +z for 6 units, not along the model's facing.
        Ray ray = new Ray( new Vector3( transform.position.x, transform.position.y, transform.position.z ),
                           new Vector3( 0, 0, 1 ) );
        RaycastHit hit;
        if ( Physics.Raycast( ray, out hit, 6f ) )
        {
            // A hit tagged Tuteng forces an immediate lane change instead of a jump.
            if( hit.collider.gameObject.CompareTag("Tuteng"))
            {
                timeCounter4SwitchWay = timeLength;
                this.callSwitch();
                return;
            }

            string tstr = hit.collider.gameObject.tag;
            // By operator precedence this reads as (not a bridge and a registered tag) or a car
            // tag or a flower car tag.
            if (!tstr.Contains(CommonStr.Instance.BridgeStr) 
               && Singleton<GameRunningInfo>.Instance.Contains (tstr)
               || tstr.StartsWith(CommonStr.Instance.CarStr)||tstr.StartsWith(CommonStr.Instance.FlowerCarStr))
            {
				Bounds tBound = hit.collider.bounds;
                float height = tBound.size.y;

                // Obstacles taller than 3.5 are avoided by changing lane rather than by jumping.
                if( height > 3.5f)
                {
                    timeCounter4SwitchWay = timeLength;
                    this.callSwitch();
                    return;
                }

                // Jump speed is computed to clear the obstacle height plus 0.3, so an obstacle 2
                // units tall gives a target of 2.3.
                m_verticalSpeed = Common.CalculateJumpVerticalSpeed( height + 0.3f, m_gravity );
                BossLogicManager.m_pIns.CurBossLogic.SwitchAnimPlay( "Jump" );
            }
        }
    }

    private void callSwitch()
    {
        // Below the threshold this only counts up frame time. At or above it, switchRunWay runs
        // with -1, which keeps the current Pro.
        if ( timeCounter4SwitchWay >= timeLength)
        {
            this.switchRunWay(-1);
        }
        else
        {
            timeCounter4SwitchWay += Time.deltaTime;
        }
    }

	public ROW_TYPE CurRunWay
	{
		get;
		private set;
	}
	/// switch the run way of DeathGrim.
	/// _pro chooses the side when leaving the middle way
	private void switchRunWay( int _pro = -1 )
	{
        float deltaCondition = 0.1f;
		if (CurRunWay == ROW_TYPE.MIDDLE)
		{
            if (_pro != -1)
            {
                Pro = _pro;
            }
			if (Pro == 1)
			{
				// If canSlider finds a blocking object on that side, nothing changes this frame
				// and the attempt repeats on the next.
				if (false == this.canSlider( new Vector3( -1, 0, 0 ) ))
					return;

				//left
                if (transform.position.x > -2f && Mathf.Abs(transform.position.x + 2f) > deltaCondition)
                {
                    this.inSwitchWay = true;
                    this.smothMove(-2f);//switch row dynamic
                }
                else
                {
                    this.inSwitchWay = false;
                    CurRunWay = ROW_TYPE.LEFT;
                    this.timeCounter4SwitchWay = 0f;
                    transform.position = transform.position.SetX(-2f);
                }
			}
			else
			{
				if (false == this.canSlider( new Vector3(1, 0, 0) ))
					return;
				
				//right
                if (transform.position.x < 2f && Mathf.Abs(transform.position.x - 2f) > deltaCondition)
                {
                    this.inSwitchWay = true;
                    this.smothMove(2f);//switch row dynamic
                }
                else
                {
                    this.inSwitchWay = false;
                    CurRunWay = ROW_TYPE.RIGHT;
                    this.timeCounter4SwitchWay = 0f;
                    transform.position = transform.position.SetX(2f);
                }
			}
		}
		else if( CurRunWay == ROW_TYPE.LEFT )
		{
			if (false == this.canSlider( new Vector3(1, 0, 0) ))
				return;

            if (transform.position.x < 0 && Mathf.Abs(transform.position.x) > deltaCondition)
            {
                this.inSwitchWay = true;
                this.smothMove(0f);//switch row dynamic
            }
            else
            {
                this.inSwitchWay = false;
                CurRunWay = ROW_TYPE.MIDDLE;
                this.timeCounter4SwitchWay = 0f;
                transform.position = transform.position.SetX(0f);
                // Random.Range with ints excludes the upper bound, so Pro becomes 0 or 1.
                Pro = Random.Range(0, 2);
            }
		}
		else
		{
			if (false == this.canSlider( new Vector3(-1, 0, 0) ))
				return;

            if (transform.position.x > 0 && Mathf.Abs(transform.position.x) > deltaCondition)
            {
                this.inSwitchWay = true;
                this.smothMove(0f);//switch row dynamic
            }
            else
            {
                this.inSwitchWay = false;
                CurRunWay = ROW_TYPE.MIDDLE;
                this.timeCounter4SwitchWay = 0f;
                transform.position = transform.position.SetX(0f);
                Pro = Random.Range(0, 2);
            }
		}
	}

    private void smothMove( float _x )
    {
        // Each call moves deltaTime*5 of the remaining x gap, about 8 percent at 60 frames per
        // second. The gap shrinks but never reaches 0, which is why callers snap within a
        // tolerance.
        float tMoveSpeed = 5;
        Vector3 tAim = new Vector3( _x, transform.position.y, transform.position.z );

        transform.position = Vector3.Lerp( transform.position, tAim, Time.deltaTime * tMoveSpeed );
    }
	/// if the other side of the run way has movable object, do not change run way
	private bool canSlider( Vector3 _direction )
	{
		// Any hit within 2 units sideways whose tag RoleControl.CanSlider accepts blocks the
		// change.
		Ray ray = new Ray( transform.position, _direction );
		RaycastHit[] hits = Physics.RaycastAll( ray, 2.0f );

        for ( int i = 0; i < hits.Length; i ++ )
        {
            if ( RoleControl.m_pIns.CanSlider( hits[i].collider.gameObject.tag ) )
            {
                return false;
            }
        }

        return true;
	}
	////////////////////////////////external function///////////////////////////////////
	/// play animation with ANIMATION_EVENT
	public void _event_Animation_End()
	{
        // A Jumping state is left untouched; any other state returns to Running.
        if ( m_characterState == CharacterState.Jumping )
            return;

        m_characterState = CharacterState.Running;
        this.PlayRunAnim();
	}

    /// play hurt animation
    public void PlayHurtAnim()
    {
        // Like the dead and injure calls, this does nothing unless the state is Running and the
        // controller is not frozen.
        if (this.m_characterState != CharacterState.Running || m_Freeze == true )
            return;

        if( this.m_characterState == CharacterState.Attacking )
        {
            this.m_characterState = CharacterState.Running;
        }
    }

    /// play dead animation
    public void PlayDeadAnim()
    {
        if (this.m_characterState != CharacterState.Running || m_Freeze == true)
            return;

        // The next CallUpdate sees Dead and disables the controller and its collider.
        this.m_characterState = CharacterState.Dead;
    }

    /// play Injure animation
    public void PlayInjureAnim()
    {
        if (this.m_characterState != CharacterState.Running || m_Freeze == true)
            return;

        this.m_characterState = CharacterState.Injuring;
    }

    /// play run animation
    public void PlayRunAnim()
    {
        if ( m_characterState == CharacterState.Jumping )
            return;
        
        InitAnim();
    }

	public CharacterState getCharacterState()
	{
		return m_characterState;
	}

    void OnControllerColliderHit( ControllerColliderHit clder )
    {
        // Contacts with anything other than weapons, roads and bridges turn off collision between
        // the two colliders from then on. This lets the model pass through obstacles while still
        // standing on road and bridge pieces.
        if(!clder.gameObject.CompareTag(CommonStr.Instance.WeaponStr))
        {
            string tstr = clder.gameObject.tag;
            if (!tstr.Contains(CommonStr.Instance.Road) && !tstr.Contains(CommonStr.Instance.BridgeStr))
            {
                Physics.IgnoreCollision(clder.collider, GetComponent<Collider>());
            }    
        }       
    }
	
}
