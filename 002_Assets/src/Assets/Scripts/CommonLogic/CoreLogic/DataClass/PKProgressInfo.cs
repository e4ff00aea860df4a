/// <summary>
/// Tracks the current PK model, theme and turn, and persists each changed value through
/// LocalInfoLogic under a key of the same name. While BeInInit is true, the setters change only the
/// fields and skip the write, so loading cannot overwrite the saved data. LoadLocalArchive restores
/// all three IDs and marks the run finished if any of them is -1. SetFinish sets all three back to
/// -1.
/// </summary>
public class PKProgressInfo {

    private int curModelID;
    private int curThemeID;
    private int curTurnID;
    public bool TurnIDChange;

    /// <summary>
    /// 设置当前PK所属阶段
    /// </summary>
    /// <param name="_modelID">模式编号</param>
    /// <param name="_themeID">主题编号</param>
    /// <param name="_turnID">回合编号</param>
    public PKProgressInfo(int _modelID = -1, int _themeID = -1, int _turnID = -1) {
        // Blocks writes so that building an object with default IDs does not overwrite the saved
        // archive.
        BeInInit = true;
        IsFinish = false;
        CurModelID = _modelID;
        CurThemeID = _themeID;
        CurTurnID = _turnID;
        BeInInit = false;
    }

    public int CurModelID {
        get {
            return curModelID;
        }

        set {
            if (curModelID != value) {
                curModelID = value;
                if (!BeInInit) {
                    LocalInfoLogic.m_pIns.SetInt("CurModelID", value);
                }
            }
        }
    }

    public int CurThemeID {
        get {
            return curThemeID;
        }

        set {
            if (curThemeID != value) {
                curThemeID = value;
                if (!BeInInit) {
                    LocalInfoLogic.m_pIns.SetInt("CurThemeID", value);
                }
            }
        }
    }

    public int CurTurnID {
        get {
            return curTurnID;
        }

        set {
            if (curTurnID != value) {
                curTurnID = value;
                if (!BeInInit) {
                    LocalInfoLogic.m_pIns.SetInt("CurTurnID", value);
                    // Raised only on a real change outside init; nothing in this class clears it.
                    TurnIDChange = true;
                }
            }
        }
    }

    private bool beInInit = true;
    /// <summary>
    /// 初始化阶段中，禁止写入数据，否则会覆盖之前读出的数据
    /// </summary>
    public bool BeInInit {
        get {
            return beInInit;
        }

        private set {
            beInInit = value;
        }
    }

    private bool isFinish;
    public bool IsFinish {
        get {
            return isFinish;
        }

        private set {
            isFinish = value;
        }
    }

    public void LoadLocalArchive() {
        BeInInit = true;
        CurModelID = LocalInfoLogic.m_pIns.GetInt("CurModelID", -1);
        CurThemeID = LocalInfoLogic.m_pIns.GetInt("CurThemeID", -1);
        CurTurnID = LocalInfoLogic.m_pIns.GetInt("CurTurnID", -1);
        BeInInit = false;
        //发现错误数据 将当前回合置为已完结
        if (CurModelID == -1 ||
            CurThemeID == -1 ||
            CurTurnID == -1) {
            // Example: if no keys are saved and GetInt falls back to -1, IsFinish becomes true.
            // SetFinish then writes nothing, because every ID already equals -1.
            SetFinish();
        }
    }

    public void SetFinish() {
        IsFinish = true;
        // The chained assignment runs right to left: turn first, then theme, then model. Each
        // value is persisted only if it actually changed.
        CurModelID = CurThemeID = CurTurnID = -1;
    }
}
