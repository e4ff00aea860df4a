/// <summary>
/// Stores the current and previous game mode in one shared singleton and answers one-mode questions
/// by comparing CurGameMode with a single enum value each; Instance and m_pIns return the same
/// object. The two properties are independent fields, so changing CurGameMode never updates
/// LastGameMode, and ItemBeginPanelLogic depends on LastGameMode having been set beforehand when it
/// maps level mode back.
/// </summary>
public class GameModeControl
{
    public static GameModeControl Instance { get { return Singleton<GameModeControl>.Instance; } }
    public static GameModeControl m_pIns { get { return Singleton<GameModeControl>.Instance; } }
    private GAME_MODE lastGameMode;
    private GAME_MODE curGameMode;
    private GameModeControl() { 
    }

    public GAME_MODE LastGameMode
    {
        get
        {
            return this.lastGameMode;
        }
        set
        {
            this.lastGameMode = value;
        }
    }

    public GAME_MODE CurGameMode
    {
        get
        {
            return this.curGameMode;
        }
        set
        {
            this.curGameMode = value;
        }
    }

    public bool IsInRankMode()
    {
        return CurGameMode == GAME_MODE.RANK_MODE;
    }

    public bool IsInLevelMode()
    {
        return CurGameMode == GAME_MODE.LEVEL_MODE;
    }

    public bool IsInEndlessMode()
    {
        return CurGameMode == GAME_MODE.ENDLESS_MODE;
    }

    public bool IsInPKMode()
    {
        return CurGameMode == GAME_MODE.PK_MODE;
    }

    public bool IsInQinZiMode()
    {
        return CurGameMode == GAME_MODE.QINZI_MODE;
    }
    
    
}
