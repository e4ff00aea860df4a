using System;

public partial class ServerControl
{
    /// <summary>
    /// 向渠道管理服务器查询开关信息（渠道、版本），回复 "Info|x|json" 由 RequestServer 处理
    /// </summary>
    public void CallBack2Java(IProjectInfo _projectInfo)
    {
        StartCoroutine(RequestServer(_projectInfo.URL + "?channel=" + Uri.EscapeDataString(_projectInfo.ChannelID) + "&version=" + _projectInfo.VersionCode));
    }
}
