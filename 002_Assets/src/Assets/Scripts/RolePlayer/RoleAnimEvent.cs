/*
 * Forwards events from a hero model's animations to game singletons, choosing RoleControl or
 * DeathControl by m_IsDeathModel. It also drives face expressions, the weapon throw with its
 * delayed follow-up attack, a camera shake with an effect while in titan state, and collects
 * renderers from worn suits. Awake caches the Hero component that the weapon-throw handler needs.
 * OnEnable and OnDisable subscribe to and unsubscribe from the static titan-state event.
 */
using UnityEngine;
using System;
using GameLogicNew.RoleLogicNew;
using System.Collections.Generic;

public class RoleAnimEvent : MonoBehaviour
{

    /// <summary>
    /// When true, animation-end and hurt-end callbacks go to DeathControl instead of RoleControl.
    /// </summary>
    public bool m_IsDeathModel;

    public GameObject m_LaserEffect;
    public RoleAnimEvent m_RoleAnimEvent;

    private DynamicAnimControl4Hero curAnimDynamic;
    /// <summary>
    /// Looks the component up on first access and caches it; if the component is missing, the
    /// getter returns null and searches again on every access.
    /// </summary>
    public DynamicAnimControl4Hero CurAnimDynamic
    {
        get
        {
            if (null == curAnimDynamic)
            {
                curAnimDynamic = GetComponent<DynamicAnimControl4Hero>();
            }
            return curAnimDynamic;
        }
    }

    public GameObject m_HeroModel;
    public List<Renderer> m_HeroRenderers;
    public Transform HPTipRootTrans;

    public Transform m_RolePosObj;
    public ExpressionLogic m_ExpressionLogicObj;
    /// <summary>
    /// Set in Awake; _event_weaponaway_start calls into it.
    /// </summary>
    private Hero hero;

    /// <summary>
    /// Holds the last camera roll; its sign flips the side of the next shake. It starts at 0, which
    /// is not below zero, so the first shake picks from (-ShakeFactor, -1), say -2.3, and the next
    /// from (1, ShakeFactor).
    /// </summary>
    private float lastShakeOffset;

    void Awake()
    {
        hero = this.gameObject.GetComponent<Hero>();
    }

    public void _event_Attack_End()
    {

    }

    public void _event_Animation_End()
    {
        if (!m_IsDeathModel)
        {
            RoleControl.m_pIns._event_Animation_End();
        }
        else
        {
            DeathControl.m_pIns._event_Animation_End();
        }
    }

    public void _event_hurt_animation_End()
    {
        if (!m_IsDeathModel)
        {
            RoleControl.m_pIns.PlayRunAnim();
        }
        else
        {
            DeathControl.m_pIns.PlayRunAnim();
        }
    }

    public void _event_lookhead_start()
    {
        // Expression changes are skipped while dashing.
        if (RoleControl.m_pIns.m_bDash)
        {
            return;
        }
        m_ExpressionLogicObj.MadeAFace();
    }

    public void _event_lookhead_end()
    {
        if (RoleControl.m_pIns.m_bDash)
        {
            return;
        }
        m_ExpressionLogicObj.MadeAFaceReset();
    }

    public void _event_weaponaway_start()
    {
        hero.ThrowAwayWeapon();
        // CurHeroType minus one indexes WeaponSoundName, so hero type 1 uses entry 0.
        SoundController.m_pIns.PlaySoundByName(RoleControl.WeaponSoundName[GameRunningData.m_pIns.CurHeroType - 1], false);
        // continueAttack2 runs after AttackSpace seconds; Invoke finds it by its string name, so
        // renaming the method stops the follow-up attack without a compile error.
        Invoke("continueAttack2", RoleControl.m_pIns.AttackSpace);
    }

    private void continueAttack2()
    {
        RoleControl.m_pIns.ContinueAttack2();
    }

    public void _event_ShakeCamera()
    {
        // Shakes only in titan state and while the game isn't paused.
        if (!RoleRunLogic.m_pIns.BeInTitan || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        Vector3 _originEuler = CameraFocus.m_pIns.transform.localRotation.eulerAngles;
        if (lastShakeOffset < 0)
        {
            lastShakeOffset = UnityEngine.Random.Range(1f, Singleton<TitanLogicClient>.Instance.ShakeFactor);
        }
        else
        {
            lastShakeOffset = UnityEngine.Random.Range(-1f * Singleton<TitanLogicClient>.Instance.ShakeFactor, -1f);
        }

        // Only the Z (roll) angle is replaced; X and Y keep their current values, and nothing here
        // restores the roll.
        CameraFocus.m_pIns.transform.localRotation = Quaternion.Euler(_originEuler.SetZ(lastShakeOffset));


        GameObject _effect = PrefabInterface.m_pIns.PlayEffectOneShot(1, RoleControl.m_pIns.transform.position);
        // Parented to the role so the effect follows it, then nudged up 0.1 and forward 0.3 in
        // local space.
        _effect.transform.parent = RoleControl.m_pIns.transform;
        _effect.transform.localPosition += new Vector3(0f, 0.1f, 0.3f);

        SoundController.m_pIns.PlaySoundByName("Giant", false);
    }

    void OnEnable()
    {
        RoleRunLogic.OnTitanStateChange += onTitanStateChangeHandler;
    }

    void OnDisable()
    {
        RoleRunLogic.OnTitanStateChange -= onTitanStateChangeHandler;
    }

    /// <summary>
    /// Only entering titan state has an effect; leaving it does nothing here.
    /// </summary>
    void onTitanStateChangeHandler(bool _beInTitanState)
    {
        if (_beInTitanState == true)
        {
            MainPanelLogic.m_pIns.PlayTiTanAnim();
            SoundController.m_pIns.PlaySoundByName("bottle", false);

            if (m_ExpressionLogicObj != null && !RoleControl.m_pIns.m_bDash)
            {
                m_ExpressionLogicObj.MadeAFaceReset();
            }
        }
    }

    public List<Renderer> GetModelRendererLst()
    {
        // Returns the field itself, so the caller sees renderers that SwitchCloth adds later.
        return m_HeroRenderers;
    }

    /// <summary>
    /// Takes the first child of each suit root that has children. It uses that child's Renderer, or
    /// the SuitRender of its SpecialSuit if it has none, and adds the result only if the list
    /// doesn't hold it yet, so repeated switches add no duplicates.
    /// </summary>
    public void SwitchCloth(HeroSuitManager _heroSuitManager)
    {
        List<GameObject> _heroSuitRoot = _heroSuitManager.HeroSuitRoot;
        if (_heroSuitRoot != null)
        {
            for (int i = 0; i < _heroSuitRoot.Count; i++)
            {
                if (_heroSuitRoot[i].transform.childCount > 0)
                {
                    Transform _heroSuit = _heroSuitRoot[i].transform.GetChild(0);
                    Renderer _heroRenderer;
                    if (_heroSuit.GetComponent<Renderer>() == null)
                    {
                        _heroRenderer = _heroSuit.GetComponent<SpecialSuit>().SuitRender;
                    }
                    else
                    {
                        _heroRenderer = _heroSuit.GetComponent<Renderer>();
                    }
                    if (null != _heroRenderer && (!m_HeroRenderers.Contains(_heroRenderer)))
                    {
                        m_HeroRenderers.Add(_heroRenderer);
                    }
                }
            }
        }

        // TTFather suits also reset the face expression.
        if (_heroSuitManager.RoleType == HeroType.TTFather)
        {
            m_ExpressionLogicObj.MadeAFaceReset();
        }
    }
}
