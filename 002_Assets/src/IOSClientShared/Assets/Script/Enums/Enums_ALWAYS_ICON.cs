/// <summary>
/// Persistent icons stored as uint: back arrow, main menu and pause.
/// </summary>
public enum ALWAYS_ICON : uint
{
    BACKARROW,
    MAINMENU,
    PAUSE,
}
