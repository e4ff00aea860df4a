/*
 * Inspector-editable asset holding the project switches. Its properties only read the serialized
 * fields, and the asset menu entry creates new instances named ProjectConfigInfo.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectConfigInfo", menuName = "ProjectConfig")]
public class ProjectConfigSO : ScriptableObject, IProjectConfigInfo
{
    [SerializeField]
    protected bool is360Channel4Unity4;

    [SerializeField]
    protected bool enableSSL;

    [SerializeField]
    protected bool isAdChannel;

    /// <summary>
    /// Default value for newly created assets; a saved asset's serialized value takes precedence.
    /// </summary>
    [SerializeField]
    protected string collectVersion = "1.4";

    /// <summary>
	/// 通讯数据版本，定义打点数据版本
    /// </summary>
    public string CollectVersion
    {
        get { return collectVersion; }
    }

    /// <summary>
	/// 为360应用市场版本, 针对unity4.3版本
    /// </summary>
    public bool Is360Channel4Unity4
    {
        get { return is360Channel4Unity4; }
    }

    /// <summary>
	/// 是否启用https通讯
    /// </summary>
    public bool EnableSSL
    {
        get { return enableSSL; }
    }

    /// <summary>
	/// 是否为荧幕接入广告
    /// </summary>
    public bool IsAdChannel
    {
        get { return isAdChannel; }
    }
}
