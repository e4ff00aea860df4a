/*
 * Singleton facade that forwards each project setting to a copy of the ProjectConfigSO resource,
 * loaded lazily on the first property read.
 */
using System;

/// <summary>
/// 项目配置
/// </summary>
public class ProjectConfigInfoControl : IProjectConfigInfo
{
	public static ProjectConfigInfoControl m_pIns { get { return Singleton<ProjectConfigInfoControl>.Instance; } }
	private IProjectConfigInfo _curProjectConfigInfo;

    private ProjectConfigInfoControl()
    {

    }

	protected IProjectConfigInfo curProjectConfigInfo
	{
		get 
		{
			if (_curProjectConfigInfo == null)
			{
                // The resource is instantiated and the loaded asset is then unloaded, so later
                // reads come from the cached copy, and changes to that copy do not reach the
                // asset.
                ProjectConfigSO tmpProjectConfigInfo = UnityEngine.Resources.Load<ProjectConfigSO>("ProjectConfig/ProjectConfigInfo");
                _curProjectConfigInfo = UnityEngine.Object.Instantiate<ProjectConfigSO>(tmpProjectConfigInfo);
                UnityEngine.Resources.UnloadAsset(tmpProjectConfigInfo);

			}
			return _curProjectConfigInfo;
		}
	}

	public string CollectVersion
	{
		get { return curProjectConfigInfo.CollectVersion; }
	}

	public bool Is360Channel4Unity4
	{
		get { return curProjectConfigInfo.Is360Channel4Unity4; }
	}

	public bool EnableSSL
	{
		get { return curProjectConfigInfo.EnableSSL; }
	}

	public bool IsAdChannel
	{
		get { return curProjectConfigInfo.IsAdChannel; }
	}
}
