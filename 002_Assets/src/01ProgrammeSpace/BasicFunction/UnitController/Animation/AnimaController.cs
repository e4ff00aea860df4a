/*
 * A small animation state machine for a unit. AnimaController owns one object per AnimaStateType,
 * and ChangeState ends the current state before beginning the next. Each state's Begin plays its
 * first configured audio clip and, if the model has it, the matching legacy Animation clip. Update
 * is forwarded to the current state every frame. Jump, Hurt, Skill and Appear move on once no clip
 * is playing: to Move when a Character is attached, otherwise to Idle.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew;
public enum AnimaStateType
{
    AnimaStateIdle,
    AnimaStateJump,
    AnimaStateMove,
    AnimaStateSkill,
    AnimaStateDie,
    AnimaStateHurt,
    AnimaStateAppear,
}

public class AnimaController : MonoBehaviour
{
    public List<Transform> AttackPoints;
    public List<CharacterAudioFromAnima> CharacterAudioFromAnimas;
    private Character _character;
    public Character Character
    {
        get { return _character; }
        set { _character = value; }
    }

    private Animation _animation;
    /// <summary>
    /// Fetched from this GameObject on first access and cached.
    /// </summary>
    public Animation Animation
    {
        get
        {
            if (null == _animation)
            {
                _animation = GetComponent<Animation>();
            }
            return _animation;
        }
    }

    private AnimaStateBase _curAnimaState;
    public AnimaStateBase CurAnimaState { get { return _curAnimaState; } }

    /// <summary>
    /// Holds all seven states, rebuilt on every Init.
    /// </summary>
    private Dictionary<AnimaStateType, AnimaStateBase> _allAnimaStates;

    BoxCollider _boxCollider;

    /// <summary>
    /// Creates and inits each state under its own type, then caches the BoxCollider and enables it.
    /// </summary>
    public void Init(Character character)
    {
        _character = character;
        _allAnimaStates = new Dictionary<AnimaStateType, AnimaStateBase>();

        AnimaStateBase _stateTmp = new AnimaStateJump();
        AnimaStateType _stateType = AnimaStateType.AnimaStateJump;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);

        _stateTmp = new AnimaStateMove();
        _stateType = AnimaStateType.AnimaStateMove;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);

        _stateTmp = new AnimaStateSkill();
        _stateType = AnimaStateType.AnimaStateSkill;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);

        _stateTmp = new AnimaStateDie();
        _stateType = AnimaStateType.AnimaStateDie;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);

        _stateTmp = new AnimaStateAppear();
        _stateType = AnimaStateType.AnimaStateAppear;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);

        _stateTmp = new AnimaStateIdle();
        _stateType = AnimaStateType.AnimaStateIdle;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);

        _stateTmp = new AnimaStateHurt();
        _stateType = AnimaStateType.AnimaStateHurt;
        _allAnimaStates.Add(_stateType, _stateTmp);
        _stateTmp.Init(_stateType);
      
        _boxCollider = GetComponent<BoxCollider>();

        SetBoxColliderEnable(true);
    }

    public void ChangeState(AnimaStateType stateType)
    {
        // With no Character, Init(null) runs on every call, so the state table and collider are
        // reset each time. The Character stays null, so finished states fall back to Idle.
        if (_character == null)
        {
            Init(null);
        }

        AnimaStateBase _stateBase = _curAnimaState;
        if (null != _stateBase)
        {
            // Asking for the current state does nothing, so its clip is not restarted. This
            // includes PlaySkill while already in the skill state: the new name is stored, but no
            // clip starts.
            if (_stateBase.AnimaStateType == stateType)
                return;
        }

        if (null != _stateBase)
        {
            // Cleared before End, so a callback from End that calls ChangeState finds no current
            // state and does not end this state a second time.
            _curAnimaState = null;
            _stateBase.End();
        }

        _curAnimaState = _allAnimaStates[stateType];
        _curAnimaState.Begin(this);
    }

    void Update()
    {
        if (null != _curAnimaState)
        {
            _curAnimaState.Update();
        }
    }

    public bool IsPlaying()
    {
        return Animation.isPlaying;
    }

    public string TempSkillAnimName;
    public void PlaySkill(string skillAnim)
    {
        // Stored before the state change because AnimaStateSkill.Begin reads it.
        TempSkillAnimName = skillAnim;
        ChangeState(AnimaStateType.AnimaStateSkill);
    }

    public void SetBoxColliderEnable(bool enable)
    {
        _boxCollider.enabled = enable;
    }

    /// <summary>
    /// Only the first entry matching the state plays; a state with no entry is silent.
    /// </summary>
    public void PlayAudiosFromStateType(AnimaStateType animaStateType)
    {
        foreach (var characterAudioFromAnima in CharacterAudioFromAnimas)
        {
            if (characterAudioFromAnima.AnimaStateType == animaStateType)
            {
                SoundController.m_pIns.PlaySound(characterAudioFromAnima.AudioClip,false);
                break;
            }
        }
    }
}

/// <summary>
/// Serializable so the inspector can pair a state with a clip in CharacterAudioFromAnimas.
/// </summary>
[System.Serializable]
public class CharacterAudioFromAnima
{
    public AnimaStateType AnimaStateType;
    public AudioClip AudioClip;
}

public class AnimaStateAppear : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);
        // Each state checks GetClip first, so on a model without that clip the state still changes
        // but the animation that was playing carries on.
        if (_animaCtrl.Animation.GetClip("Appear") != null)
        {
            _animaCtrl.Animation.CrossFade("Appear", 0.1f);
        }
    }

    public override void Update()
    {
        base.Update();
        // IsPlaying is also false when Begin found no Appear clip and nothing else was playing, so
        // the state moves on at the next Update.
        if (!_animaCtrl.IsPlaying())
        {
            if (_animaCtrl.Character != null)
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateMove);
            }
            else
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateIdle);
            }
        }
    }
}

public class AnimaStateBase
{
    protected AnimaController _animaCtrl;
    /// <summary>
    /// Set by SetEndCallback and invoked by End. Nothing in this class clears it between Begin and
    /// End cycles.
    /// </summary>
    public EventDelegate.Callback EndCallback { get { return _endCallback; } }
    protected EventDelegate.Callback _endCallback;
    protected AnimaStateType _animaStateType;
    public AnimaStateType AnimaStateType { get { return _animaStateType; } }

    public virtual void Init(AnimaStateType animaStateType)
    {
        _animaStateType = animaStateType;
    }

    public virtual void Begin(AnimaController animaCtrl)
    {
        // Subclasses call base.Begin first because their clip checks read _animaCtrl, which is set
        // here.
        _animaCtrl = animaCtrl;

        _animaCtrl.PlayAudiosFromStateType(_animaStateType);
    }

    public virtual void Update()
    {
    }

    public virtual void End()
    {
        if (EndCallback != null)
        {
            EndCallback();
        }
    }

    public virtual void SetEndCallback(EventDelegate.Callback callback)
    {
        _endCallback = callback;
    }
}

public class AnimaStateDie : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);
        if (_animaCtrl.Animation.GetClip("Die") != null)
        {
            _animaCtrl.Animation.CrossFade("Die", 0.1f);
        }
    }
}

public class AnimaStateHurt : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);
        if (_animaCtrl.Animation.GetClip("Hurt") != null)
        {
            _animaCtrl.Animation.CrossFade("Hurt", 0.1f);
        }
    }

    /// <summary>
    /// Leaves Hurt once its clip stops, by the same rule as Appear.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (!_animaCtrl.IsPlaying())
        {
            if (_animaCtrl.Character != null)
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateMove);
            }
            else
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateIdle);
            }
        }
    }
}

public class AnimaStateIdle : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);
        if (_animaCtrl.Animation.GetClip("Idle") != null)
        {
            _animaCtrl.Animation.CrossFade("Idle", 0.1f);
        }
    }
}

public class AnimaStateJump : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);
        if (_animaCtrl.Animation.GetClip("Jump") != null)
        {
            _animaCtrl.Animation.CrossFade("Jump", 0.1f);
        }
    }

    /// <summary>
    /// Leaves Jump once its clip stops, by the same rule as Appear.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (!_animaCtrl.IsPlaying())
        {
            if (_animaCtrl.Character != null)
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateMove);
            }
            else
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateIdle);
            }
        }
    }
}

public class AnimaStateMove : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);

        // Move uses the clip named Escape, with a longer 0.2 second crossfade.
        if (_animaCtrl.Animation.GetClip("Escape") != null)
        {
            _animaCtrl.Animation.CrossFade("Escape", 0.2f);
        }
    }
}

public class AnimaStateSkill : AnimaStateBase
{
    public override void Begin(AnimaController animaCtrl)
    {
        base.Begin(animaCtrl);

        if (_animaCtrl.Animation.GetClip(_animaCtrl.TempSkillAnimName) != null)
        {
            // Play starts the skill clip without the crossfade the other states use.
            _animaCtrl.Animation.Play(_animaCtrl.TempSkillAnimName);
        }
    }

    public override void Update()
    {
        base.Update();
        // Leaves the skill state once its clip stops, by the same rule as Jump and Hurt.
        if (!_animaCtrl.IsPlaying())
        {
            if (_animaCtrl.Character != null)
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateMove);
            }
            else
            {
                _animaCtrl.ChangeState(AnimaStateType.AnimaStateIdle);
            }
        }
    }
}
