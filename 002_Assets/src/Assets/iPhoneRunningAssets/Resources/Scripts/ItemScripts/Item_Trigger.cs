/*
 * Pickup trigger for an in-run item. When the player touches it, it may first pause the game for a
 * one-time tutorial dialog that calls back into the same collection routine. When the rival
 * touches it, the rival's PKControl receives the item. Anything else has its collision with this
 * trigger ignored. In titan mode a paper-plane item is consumed with only a splash effect. The
 * collider is switched off while the item is off-screen, and the root object is registered with
 * DeathControl's obstacle list for as long as this component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLogicNew.ItemLogic;

public class Item_Trigger : MonoBehaviour
{
	public GameObject RootObj;
	private Collider _mCollider ;
	public int ItemType;
	
	/// <summary>
	/// Fetches the collider lazily on first access and caches it afterwards.
	/// </summary>
	private Collider mCollider{
		get{
			if( null == _mCollider ){
				_mCollider = GetComponent<Collider>() ;
			}
			return _mCollider;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag (CommonStr.Instance.PlayerStr)) {
            // A titan player cannot take the plane: the item just splashes and disappears without
            // granting anything.
            if (RoleRunLogic.m_pIns.BeInTitan && ItemType == GameLogicNew.ItemLogic.ItemType.ICPPlane)
            {
                GameObject tSplashEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_ITEM, transform.position + new Vector3(0, -1, 3), transform.rotation, false);
                RootObj.SetActive(false);
                return;
            }
            // Each of the three tutorial items shows its dialog until its saved tutorial flag
            // equals 1. The collection then happens through callBack when the dialog finishes.
            if (ItemType == GameLogicNew.ItemLogic.ItemType.ICPShield && LocalInfoLogic.m_pIns.GetInt("ShieldTutorial", 0)!=1)
            {
                // If the game is already paused, this touch does nothing and the item stays in
                // place.
                if (!GameUIController.m_pIns.m_PauseGame)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    PKTutorialDialogManager.m_pIns.TutorialDialogLogic(2, callBack);   
                }
             }
            else if (ItemType == GameLogicNew.ItemLogic.ItemType.ICPTitanDrug && LocalInfoLogic.m_pIns.GetInt("TitanTutorial",0)!=1)
            {
                if (!GameUIController.m_pIns.m_PauseGame)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    PKTutorialDialogManager.m_pIns.TutorialDialogLogic(0, callBack);
                }
            }
            else if (ItemType == GameLogicNew.ItemLogic.ItemType.ICPLightning && LocalInfoLogic.m_pIns.GetInt("LightningTutorial",0)!=1)
            {
                if (!GameUIController.m_pIns.m_PauseGame)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    PKTutorialDialogManager.m_pIns.TutorialDialogLogic(1, callBack);
                }
            }
            else
            {
                // The plane achievement is counted here only on the no-tutorial path.
                if (ItemType == GameLogicNew.ItemLogic.ItemType.ICPPlane)
                {
                    Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Sit_PaperPlane);
                }
                callBack();
            }
		} else if (other.gameObject.CompareTag (CommonStr.Instance.RivalStr)) {
            // The rival path repeats callBack's sound and splash, but grants the item to PKControl
            // instead of RoleLogic.
            PKControl tPKControl = other.gameObject.GetComponent(typeof(PKControl)) as PKControl;
            if (tPKControl.BeInTitan && ItemType == GameLogicNew.ItemLogic.ItemType.ICPPlane)
            {
                GameObject tSplashEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_ITEM, transform.position + new Vector3(0, -1, 3), transform.rotation, false);
                RootObj.SetActive(false);
                return;
            }
            tPKControl.AddItem(ItemType);
            SoundController.m_pIns.PlaySoundByName("GetProp", false);
            int tPlaySoundID = 0;
            tPlaySoundID = UnityEngine.Random.Range(1, 3);
            RoleRunLogic.m_pIns.PlayHeroSound("PickUp" + tPlaySoundID);
            if (ItemType == GameLogicNew.ItemLogic.ItemType.ICPLightning)
            {
                Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Pk_Trriger_BeLighting);
            }
            GameObject tSplashEffect1 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_ITEM, transform.position + new Vector3(0, -1, 3), transform.rotation, false);
            RootObj.SetActive(false);
		}
        else
        {
            // Any other collider will no longer trigger this item.
            Physics.IgnoreCollision(other, ExUnity5.Collider(gameObject));
        }
	}

	/// <summary>
	/// Disabling the collider while the item is off-screen keeps hidden items from being collected;
	/// it is re-enabled when the item becomes visible.
	/// </summary>
	void OnBecameInvisible ()
	{
		if( null != mCollider ){
			mCollider.enabled = false ;
		}
	}

	void OnBecameVisible ()
	{
		if( null != mCollider ){
			mCollider.enabled = true ;
		}
	}

    /// <summary>
    /// Shared by the direct path and the tutorial dialogs. It plays the pickup sound and one of the
    /// two hero voice lines (Range 1 to 3 gives 1 or 2), grants the item, spawns the splash and
    /// hides the root.
    /// </summary>
    void callBack()
    {
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        int tPlaySoundID = 0;
        tPlaySoundID = UnityEngine.Random.Range(1, 3);
        RoleRunLogic.m_pIns.PlayHeroSound("PickUp" + tPlaySoundID);
        RoleLogic.m_pIns.AddItem(ItemType);
        GameObject tSplashEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_ITEM, transform.position + new Vector3(0, -1, 3), transform.rotation, false);
        if (ItemType == GameLogicNew.ItemLogic.ItemType.ICPLightning)
        {
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Pk_Trriger_Lighting);
        }
        RootObj.SetActive(false);
    }

    protected void OnEnable()
    {
        // Paired with OnDisable, so the list holds the root exactly while this trigger is enabled.
        DeathControl.m_pIns.ObstacleLst.Add(RootObj);
    }

    protected void OnDisable()
    {
        DeathControl.m_pIns.ObstacleLst.Remove(RootObj);
    }
}
