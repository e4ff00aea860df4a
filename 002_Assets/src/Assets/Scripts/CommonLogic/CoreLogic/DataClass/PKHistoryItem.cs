/// <summary>
/// Holds one PK history record, read from and written back as five semicolon-separated integers:
/// turn, role type, NPC type, NPC level and a success flag where 1 means success.
/// </summary>
public struct PKHistoryItem {

    public int TurnID;
    public int RoleType;
    public PKNPCType NPCType;
    public int NPCLevel;
    public bool Success;

    public PKHistoryItem(string _info) {
        string[] _infoArr = _info.Split(';');
        this.TurnID = int.Parse(_infoArr[0]);
        this.RoleType = int.Parse(_infoArr[1]);
        this.NPCType = (PKNPCType)int.Parse(_infoArr[2]);
        this.NPCLevel = int.Parse(_infoArr[3]);
        this.Success = int.Parse(_infoArr[4]) == 1 ? true : false;
    }

    public override string ToString() {
        // The trailing semicolon produces an empty sixth field on Split, which the constructor
        // ignores.
        return TurnID.ToString() + ";" + RoleType.ToString() + ";" + ((int)NPCType).ToString() + ";" + NPCLevel.ToString() + ";" +
            (Success ? "1" : "0") + ";";
    }
}
