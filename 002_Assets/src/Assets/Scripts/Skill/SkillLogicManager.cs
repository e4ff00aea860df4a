/*
 * Central skill service, reached through a lazily created, lock-guarded instance. GetSkill is a
 * factory from SkillType to a skill object, which it initialises before returning. That
 * initialisation reads the skill's value from the public LevelEVMap, so the map must hold the type
 * before GetSkill is called. GetRoleSkill looks up per-hero skill rows loaded on first use from
 * the CSV/NewRoleSkill table.
 */
using System.Collections.Generic;

/// <summary>
/// 技能管理器核心
/// </summary>
public class SkillLogicManager
{
    private static readonly object lockHelper = new object();
    private static SkillLogicManager _pIns = null;

    private IList<NewRoleSkill> _RoleSkillConfigLst;

    /// <summary>
    /// Skill value per type, read by SkillBase.Init for every skill GetSkill creates.
    /// </summary>
    public Dictionary<SkillType, float> LevelEVMap = new Dictionary<SkillType, float>();

    #region

    private SkillLogicManager()
    {
    }

    public static SkillLogicManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new SkillLogicManager();
                    }
                }
            }
            return _pIns;
        }
        private set { }
    }

    #endregion


    #region

    /// <summary>
    /// 获取技能
    /// </summary>
    public SkillBase GetSkill(SkillType _skillType)
    {
        SkillBase skillBase = null;
        switch (_skillType)
        {
            case SkillType.EndlessAddLantern:
                skillBase = new SkillAddLantern();
                break;
            case SkillType.Revive:
                skillBase = new SkillRevive();
                break;
            case SkillType.EndlessScoreBuff:
                skillBase = new SkillScoreBuff();
                break;
            case SkillType.EndlessCoinBuff:
                skillBase = new SkillCoinBuff();
                break;
            case SkillType.MoreTime4Item:
                skillBase = new SkillMoreTime4Item();
                break;
            case SkillType.Anim2Fruit:
                skillBase = new SkillAnim2Fruit();
                break;
            case SkillType.ExCoin:
                skillBase = new SkillExCoin();
                break;
            case SkillType.SkillNew:
                skillBase = new SkillNew();
                break;
            case SkillType.HealHP:
                // HealHP builds SkillAddLantern, whose Init sets CurSkillType to
                // EndlessAddLantern, so the returned skill carries that type and its value rather
                // than HealHP's.
                skillBase = new SkillAddLantern();
                break;
            case SkillType.EndlessDash:
                skillBase = new EndlessDash();
                break;
            case SkillType.Shield:
                skillBase = new Shield();
                break;
            case SkillType.ExTicket:
                skillBase = new ExTicket();
                break;
            case SkillType.AddHpSecond:
                skillBase = new AddHpSecond();
                break;
            case SkillType.ShieldAdd:
                skillBase = new ShieldAdd();
                break;
            case SkillType.FreeDailyAnswer:
                skillBase = new FreeDailyAnswer();
                break;
            case SkillType.FruitExScore:
                skillBase = new FruitExScore();
                break;
            case SkillType.JumpAdd:
                skillBase = new JumpAdd();
                break;
            case SkillType.ReviveHp:
                skillBase = new SkillReviveHP();
                break;
            default:
                // Unlisted types return null without Init.
                return null;
        }
        skillBase.Init();
        return skillBase;
    }

    private IList<NewRoleSkill> RoleSkillConfigLst
    {
        get
        {
            if (_RoleSkillConfigLst == null)
            {
                // Loaded once on first access and cached for later lookups.
                _RoleSkillConfigLst = CSVTools.LoadAndAnalyse<NewRoleSkill>("CSV/NewRoleSkill");
            }
            return _RoleSkillConfigLst;
        }
    }

    public NewRoleSkill GetRoleSkill(int _heroType)
    {
        var tIdx = RoleSkillConfigLst.Count - 1;
        // Scanning from the end means the last row wins when several rows share a HeroType; no
        // match returns null.
        for (var i = tIdx; i >= 0; i--) //从后往前遍历
        {
            if (RoleSkillConfigLst[i].HeroType == _heroType)
            {
                return RoleSkillConfigLst[i];
            }
        }
        return null;
    }

    #endregion
}
