/*
 * Ties the base texture load and release cycle to a SkinnedMeshRenderer, taking the texture name
 * from its material.
 */
using UnityEngine;

[RequireComponent (typeof (SkinnedMeshRenderer))]
public class DynamicSkinnedMeshRender : OptimizeMeshRender
{
    protected override void Awake()
    {
        texName = Mat.mainTexture.name;
        Singleton<OptimizeMeshRenderManager>.Instance.RegistComponent(this);
    }

    public override Material Mat
    {
        get
        {
            if (null == mat)
            {
                // Cached after first access, so every later caller changes this same material.
                mat = GetComponent<SkinnedMeshRenderer>().material;
            }
            return mat;
        }
    }
}
