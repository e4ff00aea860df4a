/*
 * Shows tutorial and story dialogs in a single reusable dialog box, together with a forced-click
 * finger and an arrow pointer. A Content holds one line of dialog and its advance action.
 * GetDialogPrefab slides the box in, picks the portrait row from DialogConfig by role and side,
 * starts the text, and points the box's button at the caller's Invoke_NextAction.
 * Invoke_NextAction then completes the text on the first click and runs the current entry's action
 * on the next. Hiding moves objects far off screen instead of destroying them, so the same
 * instances are reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个对话的结构
/// </summary>
public struct Content
{
    /// <summary>
    /// 角色类型
    /// </summary>
    public Role RoleType;

    /// <summary>
    /// 方向
    /// </summary>
    public bool Direction;

    /// <summary>
    /// 对话内容
    /// </summary>
    public string TalkStr;

    /// <summary>
    /// 下一个方法
    /// </summary>
    public Action NextAction;

    /// <summary>
    /// 竖直方位
    /// </summary>
    public float PosY;

    /// <summary>
    /// 声音名称
    /// </summary>
    public string RoleSoundName;

    public Content(Role _type,bool _dir,string _str,Action _action = null,float _posY = 322f, string _soundNameStr = null)
    {
        RoleType = _type;
        Direction = _dir;
        TalkStr = _str;
        PosY = _posY;
        NextAction = _action;
        RoleSoundName = _soundNameStr;
    }

    public Content(TutroailDialogContnet _content, Action _action = null, float _posY = 322f)
    {
        RoleType = _content.DialogRoleType;
        Direction = _content.IsRight;
        TalkStr = _content.DialogContent;
        PosY = _posY;
        NextAction = _action;
        RoleSoundName = _content.HeroSoundName;
    }

    public Content(TutorialDialogContent _content, Action _action = null)
    {
        RoleType = _content.DialogRoleType;
        // IsRight 0 maps to true and any other value to false; computeIndex uses this side to pick
        // the config row.
        Direction = _content.IsRight == 0;//这里默认false则从右往左说
        TalkStr = _content.DialogContent;
        PosY = _content.DialogPosY;
        NextAction = _action;
        RoleSoundName = _content.HeroSoundName;
    }
}

/// <summary>
/// 引导基类
/// </summary>
public abstract class TutorialDialogBase : MonoBehaviour, IInvokeAction
{
    protected TutorialDialogBase()
    {
    }

    /// <summary>
    /// 对话索引
    /// </summary>
    public int DialogIndex;

    protected List<Content> contentLst;

    public TweenPosition DialogObj;

    public abstract List<Content> ContentLst
    {
        get;
    }
    protected virtual void destroyDialog()
    {
        // Moves the dialog 10000 units off on each axis instead of destroying it, so
        // GetDialogPrefab can reuse the same object.
        if(DialogObj != null)
        DialogObj.transform.localPosition = Vector3.one * 10000f;
    }
    public virtual void Invoke_NextAction()
    {
        // A click while the text is still printing only reveals all of it. A click after ShowOver
        // snaps the box to its end position, stops the tween and runs the action of the entry at
        // DialogIndex.
        if(UIDialogShow.m_pIns.ShowOver)
        {
            DialogObj.transform.localPosition = DialogObj.to;
            DialogObj.Finish();
            ContentLst[DialogIndex].NextAction();
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
}

/// <summary>
/// 对话管理者
/// </summary>
public class DialogManager:MonoBehaviour
{
    public static DialogManager m_pIns = null;
    public event Action<bool> OnFingerAnimShowEvent;

    [SerializeField]
    private AnimationCurve animCurveTemplate;

    private IList<DialogConfig> _dialogConfigLst;
    private IList<DialogConfig> dialogConfigLst
    {
        get
        {
            if (null == _dialogConfigLst)
            {
                _dialogConfigLst = CSVTools.LoadAndAnalyse<DialogConfig>("CSV/DialogConfig");
            }
            return _dialogConfigLst;
        }
    }

    private void Awake()
    {
        // Set on every Awake, so m_pIns refers to the manager that woke most recently.
        m_pIns = this;
        
    }
    /// <summary>
    /// 通过角色信息计算该配置行数
    /// </summary>
    /// <param name="_content"></param>
    /// <returns></returns>
    int computeIndex(Content _content)
    {
        // Each role has two consecutive rows: role 3 with Direction true gives 3*2-1 = 5, and with
        // false gives 4.
        int index = (int)_content.RoleType * 2 - 1;
        if (!_content.Direction) index--;
        return index;
    }

    private TweenPosition _dialogObjTweenPos;
    private TweenPosition dialogObjTweenPos
    {
        get
        {
            if (null == _dialogObjTweenPos)
            {
                // 初始化_dialogObjTweenPos
                TweenPosition prefabTweenPos = Resources.Load<TweenPosition>("Prefabs/Dialog/Dialog");
                // Created once from the Resources prefab. The child lookups below read this field
                // directly, so they only work after this property has been read, which
                // GetDialogPrefab does first.
                _dialogObjTweenPos = UnityEngine.Object.Instantiate(prefabTweenPos) as TweenPosition;

                // tweenPos结束回调
                _dialogObjTweenPos.SetOnFinished(() =>
                {
                    //重置立绘Mask
                    bg.enabled = false;
                    bg.enabled = true;

                });
            }
            return _dialogObjTweenPos;
        }
    }

    private UILabel _content;
    private UILabel content
    {
        get
        {
            if (null == _content)
            {
                _content = _dialogObjTweenPos.transform.FindChild("Content").GetComponent<UILabel>();
            }
            return _content;
        }
    }
    private NGUIButton _btn;
    private NGUIButton btn
    {
        get
        {
            if (null == _btn)
            {
                // Shifted left by 640/4 = 160 on first lookup only, the same offset applied to the
                // portrait and the text.
                _btn = _dialogObjTweenPos.transform.FindChild("Mask").GetComponent<NGUIButton>();
                // ajust position
                _btn.transform.localPosition -= new Vector3(640 / 4, 0, 0);
            }
            return _btn;
        }
    }
    private UISprite _bg;
    private UISprite bg
    {
        get
        {
            if (null == _bg)
            {
                _bg = _dialogObjTweenPos.transform.GetComponent<UISprite>();
            }
            return _bg;
        }
    }
    private UISprite _roleIcon;
    private UISprite roleIcon
    {
        get
        {
            if (null == _roleIcon)
            {
                _roleIcon = _dialogObjTweenPos.transform.FindChild("RoleIcon").GetComponent<UISprite>();
            }
            return _roleIcon;
        }
    }
    /// <summary>
    /// 获取对话框，需要tweenpos动画结束后再播放音效
    /// </summary>
    /// <param name="_curContent"></param>
    /// <param name="_callBackObj"></param>
    /// <param name="_shouldOneByOne"></param>
    /// <returns></returns>
    public TweenPosition GetDialogPrefab<T>(Content _curContent, T _callBackObj, bool _shouldOneByOne=true) where T : MonoBehaviour,IInvokeAction
    {
        //是否需要先销毁上一个对话
        dialogObjTweenPos.Finish();

        // init transform property
        dialogObjTweenPos.transform.parent = transform;
        dialogObjTweenPos.transform.localScale = Vector3.one;

        // init animation from-to position 
        dialogObjTweenPos.from = new Vector3(0, 52f);
        // Slides from y 52 to 20 below PosY, e.g. the default PosY of 322 ends at y 302.
        dialogObjTweenPos.to = new Vector3(0, _curContent.PosY - 20f);
        dialogObjTweenPos.animationCurve = animCurveTemplate;
        // ResetToBeginning before PlayForward restarts the slide from the from position even when
        // the previous dialog's tween has already ended.
        dialogObjTweenPos.ResetToBeginning();
        //两段动画播放
        dialogObjTweenPos.PlayForward();

        //根据类型组装对应立绘

        DialogConfig config = dialogConfigLst[computeIndex(_curContent)];
        // The portrait comes from the config row chosen by role and side, sized through
        // SetSpriteDynamicMax with 162 and 174.
        ExMethod.SetSpriteDynamicMax(roleIcon, config.AtlasType, config.SpriteName, 162, 174);
        // Config positions are shifted left by 160, matching the button offset.
        roleIcon.transform.localPosition = new Vector3(config.PosX - 640 / 4, config.PosY);                          // 调整统一图片中心与sprite中心一致, 提供策划配置
        roleIcon.transform.localEulerAngles = new Vector3(0, config.RotateY);                     // 方向

        // why do we need to config roleIcon, while different roleIcon has different positions orz...
        content.transform.localPosition = new Vector3(config.ContentPosX - 640 / 4, config.ContentPosY); // 文本偏移

        // 文字部分以逐字方式，
        UIDialogShow.m_pIns.SetStr(_curContent.TalkStr, content, _shouldOneByOne);

        //回调
        if(null == curDelegate)
        {
            // A single EventDelegate is created once and only retargeted afterwards, so each click
            // calls Invoke_NextAction by name on the latest caller.
            curDelegate = new EventDelegate(_callBackObj, "Invoke_NextAction");
        }else
        {
            curDelegate.target = _callBackObj;
        }
        // Added only while the list is empty, so the shared delegate stays the button's sole
        // listener and repeated dialogs never stack calls.
        if (btn.onClick.Count == 0)
            btn.onClick.Add(curDelegate);

        return dialogObjTweenPos;
    }
    private EventDelegate curDelegate;

    [SerializeField]
    private Animation forceClickAnim;                            //强制点击动画

    [SerializeField]
    private Animation arrowTipAnim;                              //箭头动画

    /// <summary>
    /// 强制点击器
    /// </summary>
    /// <param name="_pos"></param>
    public void ForceClick(Vector3 _pos,string _animName, Action _callback = null,float _animSpeed = 1f)
    {
        forceClickAnim.gameObject.SetActive(true);
        forceClickAnim.transform.parent = transform;
        forceClickAnim.transform.localPosition = _pos;
        forceClickAnim.transform.localScale = Vector3.one;
        // The speed is set on the named state before playing, so it also scales the callback delay
        // below.
        forceClickAnim[_animName].speed = _animSpeed;
        forceClickAnim.Play(_animName);
        if(null != OnFingerAnimShowEvent)
        OnFingerAnimShowEvent(true);

        if (_callback != null)
            Singleton<InvokeManager>.Instance.Invoke(forceClickAnim[_animName].clip.length / forceClickAnim[_animName].speed, _callback);
    }

    public void ResetForceClick()
    {
        // Parents the finger back to the manager, undoing the Transform overload, then parks it at
        // x 2000 and stops it; the GameObject stays active.
        forceClickAnim.transform.parent = transform;
        forceClickAnim.transform.localPosition = new Vector3(2000f, 0f, 0f);
        forceClickAnim.transform.localScale = Vector3.one;
        forceClickAnim.Stop();
        if(null != OnFingerAnimShowEvent)
        OnFingerAnimShowEvent(false);
    }

    /// <summary>
    /// 组件类型不一致，暂时重载
    /// </summary>
    /// <param name="_trans"></param>
    /// <param name="_animName"></param>
    /// <param name="_deltaPos"></param>
    /// <param name="_animSpeed"></param>
    public void ForceClick(Transform _trans, string _animName, Vector3 _deltaPos, float _animSpeed = 1f)
    {
        forceClickAnim.gameObject.SetActive(true);
        // Parents the finger to the given transform so it follows that object, offset by
        // _deltaPos; this overload schedules no callback.
        forceClickAnim.transform.parent = _trans;
        forceClickAnim.transform.localPosition = _deltaPos;
        forceClickAnim.transform.localScale = Vector3.one;
        forceClickAnim[_animName].speed = _animSpeed;
        forceClickAnim.Play(_animName);
        if (null != OnFingerAnimShowEvent)
            OnFingerAnimShowEvent(true);
    }

    public void ArrowTip(Vector3 _pos,Vector3 _angles,string _animName)
    {
        arrowTipAnim.gameObject.SetActive(true);
        // The arrow keeps its current parent; only its local position and rotation are set.
        arrowTipAnim.transform.localPosition = _pos;
        arrowTipAnim.transform.localEulerAngles = _angles;
        arrowTipAnim.Play(_animName);
    }

    public void ResetArrowTip()
    {
        // Moved off to x 2000 and stopped but left active, so the next ArrowTip only has to
        // reposition and play it.
        arrowTipAnim.transform.localPosition = new Vector3(2000f, 0f, 0f);
        arrowTipAnim.Stop();
    }

    public bool IsFingerAnimShow
    {
        get
        {
            // True only while the finger object is active and its animation is still playing, so
            // it reads false after ResetForceClick stops it.
            return forceClickAnim.gameObject.activeSelf && forceClickAnim.isPlaying;
        }
    }
}
