/*
 * Handles hook calls on a PK NPC model. Look-ahead start and end set or reset the expression,
 * weapon-away throws the hero's weapon, and the shake hook spawns a titan effect and sound.
 * Between OnEnable and OnDisable it follows the control's titan state changes to reset the face.
 * SwitchCloth adds new suit renderers to the hero renderer list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class NPCRoleAnimEvent : MonoBehaviour
{
    public bool m_bKilling;
    public bool m_bKillingWithWave;
    public bool m_IsDeathModel;

    public GameObject m_LaserEffect;
    public NPCRoleAnimEvent m_RoleAnimEvent;

    public GameObject m_HeroModel;

    public List<Renderer> m_HeroRenderers;

    public Transform HPTipRootTrans;

    public Transform m_RolePosObj;

    public ExpressionLogic m_ExpressionLogicObj;

    private NPCHero hero;
    public PKControl ThisNPCControl;

    void Awake()
    {
        // Awake runs before OnEnable on this component, so ThisNPCControl is set before the titan
        // event subscription.
        hero = gameObject.GetComponent<NPCHero>();
        ThisNPCControl = gameObject.GetComponent<PKControl>();
    }


    public void _event_lookhead_start()
    {
        // Skipped while dashing or while TextureBackLst has entries, leaving the expression alone
        // in those states.
        if (ThisNPCControl.BeInDash || ThisNPCControl.CurRoleTextureLogic.TextureBackLst.Count > 0)
        {
            return;
        }
        m_ExpressionLogicObj.MadeAFace();
    }

    public void _event_lookhead_end()
    {
        if (ThisNPCControl.BeInDash || ThisNPCControl.CurRoleTextureLogic.TextureBackLst.Count > 0)
        {
            return;
        }
        m_ExpressionLogicObj.MadeAFaceReset();
    }


    public void _event_weaponaway_start()
    {
        hero.ThrowAwayWeapon();
    }

    public void _event_ShakeCamera()
    {
        if(!ThisNPCControl.BeInTitan||GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        // Parented to the NPC, so the offset of 0.1 up and 0.2 forward is applied in the NPC's
        // local space and the effect moves with it.
        GameObject o = PrefabInterface.m_pIns.PlayEffectOneShot(1, transform.position);
        o.transform.parent = transform;
        o.transform.localPosition += new Vector3(0, 0.1f, 0.2f);
        // The sound plays only when the player role is not in titan.
        if (!RoleRunLogic.m_pIns.BeInTitan)
        {
            SoundController.m_pIns.PlaySoundByName("Giant", false);
        }
    }

    void OnEnable()
    {
        ThisNPCControl.OnTitanStateChange += onTitanStateChangeHandler;
    }

    void OnDisable()
    {
        ThisNPCControl.OnTitanStateChange -= onTitanStateChangeHandler;
    }

    //if beInDash is true,can not reset face texture
    void onTitanStateChangeHandler(bool _beInTitanState)
    {
        if (_beInTitanState)
        {
            if (m_ExpressionLogicObj != null&&!ThisNPCControl.BeInDash)
            {
                m_ExpressionLogicObj.MadeAFaceReset();
            }
        }
    }

    public void SwitchCloth(HeroSuitManager _heroSuitManager)
    {
        var _newSuits = _heroSuitManager.HeroSuitRoot;

        if (_newSuits != null)
        {
            for (int i = 0; i < _newSuits.Count; i++)
            {
                if (_newSuits[i].transform.childCount > 0)
                {
                    // Only the first child of each suit root is checked for a Renderer, and
                    // renderers already listed are not added again.
                    Renderer tmpRenderer = _newSuits[i].transform.GetChild(0).GetComponent<Renderer>();

                    if (!m_HeroRenderers.Contains(tmpRenderer))
                    {
                        m_HeroRenderers.Add(tmpRenderer);
                    }
                }
            }
        }

        if (_heroSuitManager.RoleType == GameLogicNew.RoleLogicNew.HeroType.TTFather)
        {
            m_ExpressionLogicObj.MadeAFaceReset();
        }
    }
}
