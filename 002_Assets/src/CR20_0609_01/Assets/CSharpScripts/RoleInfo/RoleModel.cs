/*
 * Creates the six hero models under this object on first access, and while the character or
 * fitting-room panel is current, turns the transform handed to Reset about its vertical axis as
 * the user drags. The drag is measured from the press point and added to the rotation held at
 * press time, so the yaw follows the total drag instead of accumulating each frame. It also
 * restores hero scales and shows the level-up effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleModel : MonoBehaviour
{
    public static RoleModel m_pIns = null;
    public Vector2 m_TouchStartPoint = Vector2.zero;
    private bool m_bTouch = false;
    /// <summary>
    /// Initial uniform scale per hero at role type minus one; its count also sets how many models
    /// init creates.
    /// </summary>
    private IList<float> heroInitScaleLst = new List<float>()
    {
        3.9f, 2.4f, 2.6f, 3.3f, 4f,3.8f
    };

    public GameObject LevelUpEffectRoot;
    public GameObject Effect;
    public GameObject UpgradeEffect;
    IList<CharacterPanelRolePossAnim> heroPosAnimLst;
    List<GameObject> heroModelLst;
    private Quaternion oriRotation = Quaternion.identity;

    void Awake()
    {
        m_pIns = this;
        // Turns off multi-touch for the app; drag handling reads only the first touch.
        Input.multiTouchEnabled = false;
    }

    public bool ActiveState
    {
        get
        {
            return UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL ||
                   UILogic.m_pIns.CurPanelName == PANEL_NAME.PANFITTINGROOM;
        }
    }

    private void init()
    {
        heroModelLst = new List<GameObject>();
        heroPosAnimLst = new List<CharacterPanelRolePossAnim>();
        for (int i = 0; i < heroInitScaleLst.Count; i++)
        {
            // Loads prefabs ROLE1, ROLE2 and so on from Resources, one per scale entry.
            GameObject heroObj =
                (GameObject) Instantiate(Resources.Load("Prefabs/Hero/ROLE" + (i + 1), typeof(GameObject)));
            heroObj.name = "ROLE" + (i + 1);
            heroObj.transform.parent = transform;
            heroObj.transform.localScale = Vector3.one * heroInitScaleLst[i];
            CharacterPanelRolePossAnim posAnim = heroObj.AddComponent<CharacterPanelRolePossAnim>();
            posAnim.Init(i + 1, false);
            // Models start hidden until a panel shows one.
            heroObj.SetActive(false);
            heroModelLst.Add(heroObj);
            heroPosAnimLst.Add(posAnim);
        }
    }

    public IList<CharacterPanelRolePossAnim> HeroPosAnimLst
    {
        get
        {
            // Both lists are built together by init on the first read of either property.
            if (heroPosAnimLst == null) init();

            return heroPosAnimLst;
        }
    }

    public List<GameObject> HeroModelLst
    {
        get
        {
            if (heroModelLst == null) init();

            return heroModelLst;
        }
    }

    public void ShowSpecialEffect()
    {
        LevelUpEffectRoot.SetActive(true);
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELUP3, false);
        effect.transform.parent = LevelUpEffectRoot.transform;
        effect.transform.localPosition = new Vector3(-1f, 1f, 1f);
        // The effect is destroyed one second after it is created.
        Destroy(effect, 1f);
        SoundController.m_pIns.PlaySoundByName("LevelUp", false);
    }

    void Update()
    {
        if (!ActiveState)
        {
            // Leaving the panels clears the drag state, so the next press starts fresh.
            m_bTouch = false;
            return;
        }

        // Nothing rotates until Reset has supplied a transform.
        if (!transCache)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android)
        {
            ProcessInput4Mobile();
        }
        else
        {
            ProcessInput4PC();
        }
    }

    private void ProcessInput4Mobile()
    {
        if (Input.touches.Length == 0)
        {
            m_bTouch = false;
            return;
        }
        else
        {
            // On the first frame of a press, remember the start point and the rotation at that
            // moment.
            if (m_bTouch == false)
            {
                m_bTouch = true;
                m_TouchStartPoint = Input.touches[0].position;
                oriRotation = transCache.localRotation;
            }

            Vector2 delta = Input.touches[0].position - m_TouchStartPoint;
            if (delta != Vector2.zero)
            {
                rotateLogic(delta * -1f);
            }
        }
    }

    private void ProcessInput4PC()
    {
        if (Input.GetMouseButton(0) == false)
        {
            m_bTouch = false;
            return;
        }
        else
        {
            if (m_bTouch == false)
            {
                m_bTouch = true;
                m_TouchStartPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                oriRotation = transCache.localRotation;
            }

            Vector2 delta = new Vector2(Input.mousePosition.x - m_TouchStartPoint.x,
                Input.mousePosition.y - m_TouchStartPoint.y);
            if (delta != Vector2.zero)
            {
                rotateLogic(delta * -1f);
            }
        }
    }

    private void rotateLogic(Vector2 deltaVec)
    {
        // Yaw is start yaw plus the negated drag over two: dragging 100 px right gives delta.x
        // -100, so the model turns to start yaw - 50 degrees; Lerp with t 1 returns the target
        // itself.
        transCache.localRotation = Quaternion.Lerp(transCache.localRotation,
            Quaternion.Euler(new Vector3(0, deltaVec.x / 2f + oriRotation.eulerAngles.y, 0)), 1f);
    }

    Transform transCache;

    public void Reset(Transform _trans)
    {
        // Chooses which transform drags rotate and clears its rotation.
        transCache = _trans;
        transCache.localRotation = Quaternion.identity;
    }

    public void SetUpgradeEff(bool _show)
    {
        UpgradeEffect.SetActive(_show);
    }

    public void RestToInitScale(int roleType)
    {
        // Role type is 1-based; role 1 returns to scale 3.9.
        HeroModelLst[roleType - 1].transform.localScale = Vector3.one * heroInitScaleLst[roleType - 1];
    }

    public void RestAllModelToInitScale()
    {
        for (int i = 0; i < HeroModelLst.Count; i++)
        {
            HeroModelLst[i].transform.localScale = Vector3.one * heroInitScaleLst[i];
        }
    }
}
