using System.Collections.Generic;

/// <summary>
/// 数据采集层
/// 负责获取数据初始化数据采集对象
///       负责接口数据发送
/// </summary>
public interface ICollectKernel
{
	string DeviceID { get; }
	/// <summary>
	/// Attributes map strings to strings, so values are formatted before the call.
	/// </summary>
	void OnEvent( string _eventId, Dictionary<string, string> _attributes );
}
