/*
 * A physics-driven weapon that rides on a holder, is thrown forward and resolves what it hits.
 * Init calls Reset, then parents the weapon to a holder as a kinematic trigger so it follows
 * without colliding. ThrowAway detaches it, turns it into a solid dynamic body and pushes it along
 * the role's heading, or toward the role's follow point when one is active. OnCollisionEnter then
 * checks the hit object's tag in a fixed order, and the first match decides the damage, effect or
 * deactivation.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Weapon : MonoBehaviour
{
    public WeaponType WeaponType;
    public float Attack { get; private set; }
    public GameObject WeaponSpecialEffect;
    public Vector3 ForceDirect = new Vector3(0f, 0f, 10f);
    public float ForceValue = 200f;

    #region 内部使用成员变量
    private Collider _mCollider;
    /// <summary>
    /// Looks up the collider on first use and caches it for later calls.
    /// </summary>
    protected Collider mCollider
    {
        get
        {
            if (null == _mCollider)
            {
                _mCollider = GetComponent<Collider>();
            }
            return _mCollider;
        }
    }

    private Transform parentTrans;
    #endregion

    #region 虚方法
    /// <summary>
    /// 丢弃武器
    /// </summary>
    public virtual void ThrowAway(object param = null)
    {
        gameObject.SetActive(true);
        WeaponSpecialEffect.SetActive(true);

        // The local position is zeroed while the weapon is still parented, so it starts at the
        // holder's origin; clearing the parent then keeps that world position.
        transform.localPosition = Vector3.zero;
        transform.parent = null;
        // With no parent, local rotation equals world rotation, so the weapon faces the same way
        // as the role.
        transform.localRotation = RoleControl.m_pIns.transform.rotation;

        // Makes the body non-kinematic so that the AddForce call below moves it.
        transform.Rigidbody().isKinematic = false;

        // By default the throw heading is the role's yaw, in radians.
        float _angle = RoleControl.m_pIns.transform.eulerAngles.y * Mathf.Deg2Rad;
        if (null != Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role)
        {
            RoleMoveFollowPoint _pHelpTar = RoleControl.m_pIns.RoleMove as RoleMoveFollowPoint;
            Vector3 _vecMove = (_pHelpTar.RotatePos - RoleControl.m_pIns.transform.transform.position).SetY(0f);
            Vector3 _vecForward = RoleControl.m_pIns.transform.forward.SetY(0f);
            // Turns the heading toward the follow point. The sign of the cross product's y gives
            // the side and Vector3.Angle gives the size; for example, a yaw of 90° with the point
            // 30° to the right gives a cross y above zero and a heading of 120°.
            _angle = (RoleControl.m_pIns.transform.eulerAngles.y + Mathf.Sign(Vector3.Cross(_vecForward, _vecMove).y) * Vector3.Angle(_vecForward, _vecMove)) * Mathf.Deg2Rad;
        }

        // Unity yaw is measured from +z toward +x, so sin gives x and cos gives z; a 90° heading
        // gives (10, 0, 0), a vector of length 10.
        float _x = (float)(10 * Math.Sin(_angle));
        float _z = (float)(10 * Math.Cos(_angle));
        ForceDirect = new Vector3(_x, 0, _z);
        // Zeroing the velocity first means the push does not add to leftover motion.
        transform.Rigidbody().velocity = Vector3.zero;
        // The force grows with the current game speed; with the default ForceValue of 200, each
        // speed unit multiplies the length-10 direction by 180.
        transform.Rigidbody().AddForce(ForceDirect * (SpeedManager.m_pIns.speed * (ForceValue - 20)));
        // Triggers do not raise OnCollisionEnter, so the collider must be solid for the hit logic
        // to run.
        transform.Collider().isTrigger = false;
    }

    /// <summary>
    /// 重设武器状态
    /// </summary>
    public virtual void Init(Transform _parentTrans, float _attack)
    {
        // Reset detaches the weapon and hides its effect before it is attached to the new holder.
        Reset();
        gameObject.SetActive(true);
        transform.parent = _parentTrans;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.Rigidbody().isKinematic = true;
        transform.Collider().isTrigger = true;
        Attack = _attack;
        parentTrans = _parentTrans;
    }

    /// <summary>
    /// 重置武器
    /// </summary>
    public virtual void Reset()
    {
        transform.parent = null;
        transform.Rigidbody().isKinematic = true;
        transform.Collider().isTrigger = true;
        WeaponSpecialEffect.SetActive(false);
    }

    /// <summary>
    /// 碰撞检测(默认处理)
    /// </summary>
    /// <param name="collisionInfo">碰撞参数</param>
    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        // Obstacles are matched by tags registered in GameRunningInfo or by car tag prefixes. They
        // spawn a hit effect that is destroyed after 1 s and deactivate the weapon; a
        // RoadHelpCollider on the target is told it was hit, if there is one.
        if (Singleton<GameRunningInfo>.Instance.Contains(collisionInfo.transform.tag)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.CarStr)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.FlowerCarStr))
        {
            GameObject _pHitEffect4Obstacle = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, mCollider.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
            UnityEngine.Object.Destroy(_pHitEffect4Obstacle, 1f);
            gameObject.SetActive(false);
            RoadHelpCollider _pTarHelpScript = (RoadHelpCollider)collisionInfo.gameObject.GetComponent(typeof(RoadHelpCollider));
            if (null == _pTarHelpScript)
            {
                return;
            }
            _pTarHelpScript.SetBeHit(true, 1);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.DeathStr))
        {
            // The attack value is truncated to int for the current boss.
            BossLogicManager.m_pIns.CurBossLogic.BeAttack((int)Attack);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.Monster))
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.BeAttack((int)Attack);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            CanBeAttacked _pBeAttack = collisionInfo.transform.GetComponent<CanBeAttacked>();
            if (null != _pBeAttack)
            {
                _pBeAttack.BeHit((int)Attack, gameObject);
            }
            gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.PlayerStr))
        {
            // A player hit only toggles the collider off and on, and the weapon stays active.
            mCollider.enabled = false;
            mCollider.enabled = true;
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.RivalStr))
        {
            PKControl _pPKControl = (PKControl)collisionInfo.gameObject.GetComponent(typeof(PKControl));
            // Rival damage is Attack/5 times a random factor from 0.8 to 1.2, truncated, plus 3;
            // for example, Attack 50 gives 8 to 12 before adding 3, so 11 to 15.
            _pPKControl.BeAttack((int)(Attack / 5f * UnityEngine.Random.Range(0.8f, 1.2f)) + 3, true);
            GameObject _pHitEffect4Obstacle = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
            UnityEngine.Object.Destroy(_pHitEffect4Obstacle, 1f);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.tag.StartsWith("TriggerEnter"))
        {
            // Any tag that starts with "TriggerEnter" just deactivates the weapon.
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.BounceTrickStr)
            || collisionInfo.transform.CompareTag(CommonStr.Instance.AccelerateTrickStr)
            || collisionInfo.transform.CompareTag(CommonStr.Instance.DecelerateTrickStr))
        {
            // Trick pads are ignored from now on, and the weapon keeps flying.
            Physics.IgnoreCollision(collisionInfo.collider, this.Collider());
        }
        else if(Singleton<GameModeControl>.Instance.IsInLevelMode()  
            && ExLevelGoalType.IsBoss(Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).MajorGoal))
        {
            // In boss levels the weapon is deactivated only when the hit object has an
            // AnimaController; otherwise it stays active.
            AnimaController tmpAnimaControl = collisionInfo.transform.GetComponent<AnimaController>();
            if (tmpAnimaControl != null)
            {
                if (tmpAnimaControl.Character != null)
                {
                    // Damage is applied at the first contact point of the collision.
                    tmpAnimaControl.Character.Damage((int)Attack, collisionInfo.contacts[0].point);
                }
                gameObject.SetActive(false);
            }
        }
        else
        {
            // Any other tag gets the generic hit effect and deactivates the weapon.
            GameObject tmpHitEffect4Monster = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, mCollider.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
            UnityEngine.Object.Destroy(tmpHitEffect4Monster, 1f);
            gameObject.SetActive(false);
        }
    }
    #endregion
}
