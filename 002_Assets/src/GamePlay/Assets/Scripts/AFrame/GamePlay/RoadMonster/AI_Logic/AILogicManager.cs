/*
 * Lazily created singleton that turns a monster AI type into a new behaviour object bound to the
 * given monster. Each call makes a fresh object; unknown types fall back to the standing
 * behaviour, and every result starts with StartAction set to true.
 */
using UnityEngine;

public class AILogicManager
{
    private static readonly object lockHelper = new object();
    private static AILogicManager _pIns = null;

    private AILogicManager()
    {
    }

    public static AILogicManager m_pIns
    {
        get
        {
            // Double-checked lock: the outer test avoids locking after creation, and the inner one
            // stops two threads from both constructing.
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new AILogicManager();
                    }
                }
            }

            return _pIns;
        }

        // Empty private setter, so assignments have no effect.
        private set
        {
        }
    }

    public AIBase CreateAIBehaviour(GameObject _monster, MonsterAIType _aiType)
    {
        AIBase _ret = null;

        switch (_aiType)
        {
            case MonsterAIType.STAND:
                _ret = new AI_STAND(_monster);
                break;
            case MonsterAIType.WALK:
                _ret = new AI_WALK(_monster);
                break;
            case MonsterAIType.CORSSROAD:
                _ret = new AI_CORSSROAD(_monster);
                break;
            case MonsterAIType.WALKBACK:
                _ret = new AI_WALKBACK(_monster);
                break;
            default:
                _ret = new AI_STAND(_monster);
                break;
        }
        _ret.StartAction = true;
        return _ret;
    }
}
