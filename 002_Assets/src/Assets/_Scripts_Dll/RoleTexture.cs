/*
 * Holds the renderers whose textures get swapped on a role model and the texture to swap in;
 * SwitchCloth extends the list with the first child renderer of each suit root so costume parts
 * swap too.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleTexture : MonoBehaviour {
    public List<Renderer> ModelRendererLst;
    public Texture Texture2Change;
    public Texture TextureWhenBeCovered;

    public List<Renderer> GetModelRendererLst()
    {
        return ModelRendererLst;
    }

    /// <summary>
    /// Roots without children are skipped and renderers already listed are not added again.
    /// </summary>
    public void SwitchCloth(HeroSuitManager _heroSuitManager)
    {
        var hsList = _heroSuitManager.HeroSuitRoot;
        if (hsList != null)
        {
            for (int i = 0; i < hsList.Count; i++)
            {
                if (hsList[i].transform.childCount <= 0)
                {
                    continue;
                }
                var curRenderer = hsList[i].transform.GetChild(0).GetComponent<Renderer>();
                if (!ModelRendererLst.Contains(curRenderer))
                {
                    ModelRendererLst.Add(curRenderer);
                }
            }
        }
    }
}
