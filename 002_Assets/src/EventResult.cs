/// <summary>
/// Five callback signatures for results: one with no arguments, one with strings, one with a
/// PayItem, one with a PayItem and a success flag, and one with a ServerInfo.
/// </summary>
public delegate void EventResultNoParam();
public delegate void EventResult(params string[] strs);
public delegate void EventResultWithPayItem(PayItem payItem);
public delegate void EventResultWithPayItemResult(PayItem payItem, bool success);
public delegate void EventResultWithServerInfo(ServerInfo info);
