/*
 * A spinning pickup that, while on screen, turns about the y axis and checks the player each
 * frame. When the player can attract coins and is close enough horizontally, or when SetState
 * switches it to attraction, the coin is parented to the player and drifts toward a point above
 * them. Once within pickup range it adds its value and plays a sound and effect if the role is
 * alive, then destroys itself. Attracted coins are also destroyed when they leave view.
 */
using UnityEngine;

/// coin on the way but not picked up, still rotating
public class DropCoin : MonoBehaviour
{
	/// control its rotating
	private float m_RotateSpeed = 180f;

    private float m_AngleY;
    private Quaternion m_BaseRotate = Quaternion.identity;

    private DropCoinState m_State = DropCoinState.Coin_Wait;
    private GameObject m_pPlayer;
    public int m_Value;
    
    /// <summary>
    /// Set only by OnBecameVisible. While false, LateUpdate does nothing, so off-screen coins
    /// neither spin nor get attracted or picked.
    /// </summary>
    private bool activeState = false;

	/// <summary>
	/// Marks a coin attached to the player, so that OnBecameInvisible destroys it.
	/// </summary>
	private bool needRecycleState;

    void Start()
    {
        m_BaseRotate = transform.localRotation;
        m_pPlayer = RoleControl.m_pIns.gameObject;
    }

    public void SetState( DropCoinState state )
    {
        m_State = state;
        // Attaches to the player only if the coin is less than 10 units below the player, as
        // ConditionY checks.
        if( m_State == DropCoinState.Coin_Sorb && ConditionY() )
        {
            gameObject.transform.parent = m_pPlayer.transform;
			needRecycleState = true;
        }
    }

    void LateUpdate()
    {
        if ( !activeState )
            return;

        float fIncrement = m_RotateSpeed * Time.deltaTime;

        m_AngleY += fIncrement;

        Quaternion tRotateY = Quaternion.AngleAxis( m_AngleY, Vector3.up );

        // The spin is applied on top of the rotation captured in Start.
        transform.localRotation = tRotateY * m_BaseRotate;

        if( !ConditionY() )
            return;

        // audit state of player
        if( m_State == DropCoinState.Coin_Wait && RoleRunLogic.m_pIns.BeSorbCoin() )
        {
            Vector3 tPos = transform.position;
            tPos.y = 0;
            Vector3 tPlyerPos = m_pPlayer.transform.position;
            tPlyerPos.y = 0;

            // Compares horizontal distance only, squaring both sides to avoid a square root.
            if( ( tPlyerPos - tPos ).sqrMagnitude < Common.COIN_SORB_DIS * Common.COIN_SORB_DIS )
            {
                m_State = DropCoinState.Coin_Sorb;
                gameObject.transform.parent = m_pPlayer.transform;
				needRecycleState = true;
                return;
            }
        }
        else if( m_State == DropCoinState.Coin_Sorb )
        {
            // In the player's local space, the coin moves toward (0,1,0) at COIN_SORB_SPEED per
            // second.
            Vector3 v0 = transform.localPosition;
            Vector3 v1 = Vector3.up;
            Vector3 v2 = v1 - v0;
            Vector3 v3 = v2.normalized;
            Vector3 tLocalPos = transform.localPosition;
            tLocalPos += v3 * Time.deltaTime * Common.COIN_SORB_SPEED;
            transform.localPosition = tLocalPos;
        }

        // if too close, pick it up
        if ( m_pPlayer != null )
        {
            if ( RoleRunLogic.m_pIns.BeInTitan )
            {
                // In that mode, pickup uses a box of 0.7 in z and 0.8 in x and ignores height.
                if ( Mathf.Abs( m_pPlayer.transform.position.z - transform.position.z ) < 0.7f 
                    && Mathf.Abs( m_pPlayer.transform.position.x - transform.position.x ) < 0.8f )
                {
                    this.Pick();
                }
            }
            else
            {
                // Otherwise pickup uses a radius of 1 around a point 0.5 above the player, doubled
                // to 2 once the coin is attracted.
                float tDis = 1f;
                if ( m_State == DropCoinState.Coin_Sorb )
                    tDis *= 2f;

                if ( Vector3.Distance( m_pPlayer.transform.position + Vector3.up * 0.5f, transform.position ) < tDis )
                {
                    this.Pick();
                }
            }
            
        }
    }

    public void SetAngle( float angle )
    {
        // The C# remainder keeps the sign: 400 gives 40, and -30 stays -30.
        m_AngleY = angle % 360;
    }

    private bool ConditionY()
    {
        return m_pPlayer.transform.position.y - gameObject.transform.position.y < 10f;
    }

    private void Pick()
    {
        if ( !RoleControl.m_pIns.m_bDead )
        {
			RoleRunLogic.m_pIns.AddCoin ( m_Value );
            SoundController.m_pIns.PlaySoundByName( "Coins", false );

			GameObject tObj = EffectFactory.m_pInstance.CreateEffect( EFFECT_TYPE.EFFECT_GET_COIN, transform.position, Quaternion.identity, false );
            if ( tObj != null )
            {
                tObj.transform.parent = m_pPlayer.transform;
                tObj.transform.localPosition = new Vector3( 0f, 1f, 0f );

                EffectFactory.m_pInstance.RecycleEffectObj( tObj, 0.2f  );
            }
        }       
            
		// The coin is destroyed even when the role is dead, and no coins are added in that case.
		Destroy (gameObject);
	}

	void OnBecameInvisible()
	{
		activeState = false;
		if (needRecycleState)
		{
			needRecycleState = false;
			Destroy(gameObject);
		}
	}
	void OnBecameVisible()
	{
		activeState = true;
	}
}
