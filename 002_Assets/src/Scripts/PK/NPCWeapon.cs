/*
 * Projectile fired by a PK NPC. Each collision is matched against tags in a fixed order and only
 * the first matching branch runs, so the order decides the outcome. Hits on obstacles, the boss,
 * boss weapons, the player or "TriggerEnter" objects deactivate the weapon. Trick objects are set
 * to be ignored so the weapon passes through them.
 */
using UnityEngine;
using System;

public class NPCWeapon : Weapon
{
	public PKNPCType CurNPCType;
	
	public void Init(PKNPCType _npcType, Transform _parentTrans, float _attack)
	{
		base.Init(_parentTrans, _attack);
		CurNPCType = _npcType;
	}
	
	public override void OnCollisionEnter (Collision collisionInfo)
	{
		if(Singleton<GameRunningInfo>.Instance.Contains (collisionInfo.transform.tag))
		{
			// The hit effect is spawned at the collider's position, nudged 0.5 toward the camera
			// on z, and destroyed after a second.
			GameObject tPrefabInst = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, mCollider.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
			GameObject.Destroy(tPrefabInst, 1.0f);
			
			this.gameObject.SetActive(false);
			RoadHelpCollider rhc=(RoadHelpCollider)collisionInfo.gameObject.GetComponent(typeof(RoadHelpCollider));
			// Objects without a RoadHelpCollider just absorb the hit after the weapon is turned
			// off.
			if(rhc==null)
			{
				return;
			}
			rhc.SetBeHit (true, 1);
		} 
		else if (collisionInfo.transform.CompareTag (CommonStr.Instance.DeathStr)) 
		{
			BossLogicManager.m_pIns.CurBossLogic.BeAttack ((int)Attack);
			
			this.gameObject.SetActive (false);
		} 
		else if (collisionInfo.collider.CompareTag (CommonStr.Instance.BossWeaponStr))
		{
			CanBeAttacked tCBA = collisionInfo.transform.GetComponent<CanBeAttacked> ();
			
			if (tCBA != null) 
			{
				tCBA.BeHit((int)Attack, gameObject);
			}
			
			this.gameObject.SetActive (false);
		} 
		//碰到玩家 玩家被攻击
		else if (collisionInfo.collider.CompareTag (CommonStr.Instance.PlayerStr)) 
		{
			// Further contact between this collider and the player is ignored. Damage is skipped
			// while the player dashes or is invincible.
			Physics.IgnoreCollision(mCollider, collisionInfo.collider);
			if(!RoleControl.m_pIns.m_bDash && !RoleRunLogic.m_pIns.BeInvincible)
			{
				RoleControl.m_pIns.PlayHurtAnimWithoutSoundAnim((int)Attack, true);
			}
			GameObject tPrefabInst = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, this.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
			GameObject.Destroy(tPrefabInst, 1.0f);
			this.gameObject.SetActive (false);
		} 
		else if (collisionInfo.collider.CompareTag (CommonStr.Instance.RivalStr)) 
		{	
			// Against a rival the weapon is not removed; its collider is disabled and re-enabled
			// in the same call.
			mCollider.enabled = false;
			mCollider.enabled = true;
		} 
		else if (collisionInfo.transform.tag.StartsWith ("TriggerEnter")) {
			this.gameObject.SetActive (false);
		} 
		else if(collisionInfo.transform.CompareTag (CommonStr.Instance.BounceTrickStr) ||
		        collisionInfo.transform.CompareTag (CommonStr.Instance.AccelerateTrickStr) ||
		        collisionInfo.transform.CompareTag (CommonStr.Instance.DecelerateTrickStr))
		{

			Physics.IgnoreCollision(collisionInfo.collider, mCollider);
		}
	}
	
}
