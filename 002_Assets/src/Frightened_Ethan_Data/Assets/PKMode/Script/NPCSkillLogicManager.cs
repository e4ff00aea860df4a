/// <summary>
/// Builds NPC skills on demand through a lazily created singleton, with double-checked locking
/// around its creation. GetSkill creates a fresh skill for each known type and runs its Init before
/// returning it, so state such as the revive count starts over with every call. A type with no case
/// returns null without Init, and callers must handle that.
/// </summary>
public class NPCSkillLogicManager
{
    private static readonly object lockHelper = new object();
    private static NPCSkillLogicManager _pIns = null;
    public static NPCSkillLogicManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new NPCSkillLogicManager();
                    }
                }
            }
            return _pIns;
        }
        private set { }
    }

    private NPCSkillLogicManager()
    { }

    public NPCSkillBase GetSkill(SkillType _skillType)
    {
        NPCSkillBase tmpSkill = null;
        switch (_skillType)
        {
            case SkillType.HealHP:
                tmpSkill = new NPCSkillHealHP();
                break;
            case SkillType.Revive:
                tmpSkill = new NPCSkillRevive();
                break;
            case SkillType.ScoreBuff:
                tmpSkill = new NPCSkillScoreBuff();
                break;
            case SkillType.CoinBuff:
                tmpSkill = new NPCSkillCoinBuff();
                break;
            case SkillType.MoreTime4Item:
                tmpSkill = new NPCSkillMoreTime4Item();
                break;
            case SkillType.Anim2Fruit:
                tmpSkill = new NPCSkillAnim2Fruit();
                break;
            case SkillType.ExCoin:
                tmpSkill = new NPCSkillExCoin();
                break;
            case SkillType.SkillNew:
                tmpSkill = new NPCSkillNew();
                break;
            // Returning here skips the shared Init call, which would throw on a null skill.
            default:
                return tmpSkill;
        }
        tmpSkill.Init();
        return tmpSkill;
    }
}
