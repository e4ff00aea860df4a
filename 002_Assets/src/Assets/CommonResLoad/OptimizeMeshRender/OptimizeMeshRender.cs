/*
 * Base for renderers whose main texture is loaded through OptimizeMeshRenderManager when enabled
 * and released when disabled, so the manager's per-name count follows the enabled renderers using
 * each texture.
 */
using UnityEngine;

public abstract class OptimizeMeshRender : MonoBehaviour
{
    protected Material mat;
    protected string texName;

    #region ABOUT MAT
    public abstract Material Mat { get; }
    #endregion

    protected abstract void Awake();

    protected virtual void OnEnable()
    {
        Mat.mainTexture = Singleton<OptimizeMeshRenderManager>.Instance.LoadTex(texName);
    }

    protected virtual void OnDisable()
    {
        if (null != Mat.mainTexture)
        {
            // The name is read again from the live texture, so the release matches whatever
            // texture is assigned now.
            texName = Mat.mainTexture.name;
            Singleton<OptimizeMeshRenderManager>.Instance.UnloadTex(texName);
        }
    }

    protected virtual void OnDestroy()
    {
        Singleton<OptimizeMeshRenderManager>.Instance.UnregistComponent(this);
    }
}
