/*
 * Drives a spinning pickup that the role pulls in and collects. Each LateUpdate spins the object
 * first. In the wait state it checks the horizontal distance to RoleControl.m_pIns; once that is
 * within Common.COIN_SORB_DIS, it reparents under the role and switches to the absorb state, in
 * which it slides toward a point one unit above the role. Pickup adds m_JewelValue to the run's
 * Gem statistic, plays feedback and destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class Jewel : MonoBehaviour {

    /// <summary>
    /// Measured in degrees per second; at 60 frames per second, for example, each frame adds 3
    /// degrees.
    /// </summary>
    private float m_RotateSpeed = 180.0f;
    private Quaternion m_BaseRotate = Quaternion.identity;
    private float m_AngleY = 0.0f;
    public int m_JewelValue;

    public GameObject SpecialEffect;

    private JewelState m_State = JewelState.Jewel_Wait;
    private GameObject m_pPlayer = null;

	// Use this for initialization
	void Start () 
    {
        m_BaseRotate = transform.localRotation;
        // Pickup checks are skipped while this is null, so without a tagged player the jewel can
        // be pulled in but never collected.
        m_pPlayer = GameObject.FindWithTag(CommonStr.Instance.PlayerStr);
	}

    /// <summary>
    /// 设定状态
    /// </summary>
    /// <param name="state">State.</param>
    public void SetState( JewelState state )
    {
        m_State = state;
        if( m_State == JewelState.Jewel_Sorb )
        {
            // Setting the absorb state from outside reparents the jewel the same way the distance
            // check does; setting the wait state does not undo the parenting.
            gameObject.transform.parent = RoleControl.m_pIns.transform;
        }
    }

	// Update is called once per frame
	void LateUpdate () 
    {
        float deltaAngle = m_RotateSpeed * Time.deltaTime;
        m_AngleY += deltaAngle; 

        Quaternion q = Quaternion.AngleAxis( m_AngleY, Vector3.up );
        transform.localRotation = q * m_BaseRotate;

        ////////////////////////////////状态转换///////////////////////////////////////
        if( m_State == JewelState.Jewel_Wait )
        {
            Vector3 jewelPos = transform.position;
            // Heights are zeroed so that only the ground-plane distance counts, and comparing
            // squared lengths avoids a square root.
            jewelPos.y = 0.0f;
            Vector3 rolePos = RoleControl.m_pIns.transform.position;
            rolePos.y = 0.0f;

            if( ( rolePos - jewelPos ).sqrMagnitude < Common.COIN_SORB_DIS * Common.COIN_SORB_DIS )
            {
                m_State = JewelState.Jewel_Sorb;
                gameObject.transform.parent = RoleControl.m_pIns.transform;
                // Returning here skips the pickup test for this frame, so collection can happen at
                // the earliest on the next frame.
                return;
            }            
        }
        else if( m_State == JewelState.Jewel_Sorb )
        {
            // After reparenting, local coordinates are relative to the role, so the target (0,1,0)
            // follows the role as it moves. Setting transform.parent keeps the world position, so
            // the slide starts from where the jewel was.
            Vector3 curPos = transform.localPosition;
            Vector3 targetPos = Vector3.up; //向金币收集
            Vector3 dir = targetPos - curPos;
            Vector3 moveDir = dir.normalized;

            Vector3 newPos = transform.localPosition;
            newPos += moveDir * Time.deltaTime * Common.COIN_SORB_SPEED;
            transform.localPosition = newPos;
        }

        //////////////////////////////////////拾取///////////////////////////////////////////////
        if( m_pPlayer != null )
        {
            float dis = 1.0f;
            if( m_State == JewelState.Jewel_Sorb )
            {
                // In the absorb state the pickup radius widens from 1 to 2, measured from half a
                // unit above the tagged player.
                dis = 2.0f;
            }
            else
            {
                dis = 1.0f;
            }
            
            if( Vector3.Distance( m_pPlayer.transform.position + Vector3.up * 0.5f, transform.position ) < dis )
            {
                PickJewel();
            }
        }
	}

    public void SetAngle( float angle )
    {
        // The C# % operator keeps the dividend's sign, so SetAngle(450) gives -90 and
        // SetAngle(-30) gives 30; LateUpdate then keeps adding to this value.
        m_AngleY = ( -angle ) % 360;
    }

    /// <summary>
    /// 拾取金币
    /// </summary>
    private void PickJewel()
    {
        // A dead role gets no gems and no effects, but the jewel is still destroyed below.
        if( !( RoleControl.m_pIns.m_bDead ) )
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gem += m_JewelValue;
            SoundController.m_pIns.PlaySoundByName("Coins");
            GameObject effetObj = EffectFactory.m_pInstance.CreateEffect( EFFECT_TYPE.EFFECT_GET_COIN, Vector3.zero, Quaternion.identity, false );
            effetObj.transform.parent = RoleControl.m_pIns.transform;
            effetObj.transform.localPosition = new Vector3( 0.0f, 1.0f, 0.0f );
            // The effect is handed back to the factory after 0.2 seconds rather than destroyed.
            EffectFactory.m_pInstance.RecycleEffectObj( effetObj, 0.2f );
        }
    
        GameObject.Destroy( gameObject );
    }
}
