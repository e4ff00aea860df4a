/*
 * Ties the base texture load and release cycle to a MeshRenderer, taking the texture name from its
 * material.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
public class DynamicMeshRender : OptimizeMeshRender
{
    protected override void Awake()
    {
        // Awake runs before the base OnEnable, so texName is set before the first LoadTex.
        texName = Mat.mainTexture.name;
        Singleton<OptimizeMeshRenderManager>.Instance.RegistComponent(this);
    }

    public override Material Mat
    {
        get
        {
            if (null == mat)
            {
                mat = GetComponent<MeshRenderer>().material;
            }
            return mat;
        }
    }
}
