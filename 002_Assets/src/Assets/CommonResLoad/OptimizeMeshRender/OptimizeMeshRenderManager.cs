/*
 * Shares Texture2D assets among OptimizeMeshRender components by name, with reference counting.
 * Three parallel lists hold, at the same index, a name, its loaded texture and its count. LoadTex
 * loads from Resources on first use and only raises the count after that. UnloadTex lowers the
 * count and unloads the asset when the count would reach zero. Registered components sit in a
 * separate list that only guards against duplicates, and the private constructor means instances
 * come through Singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptimizeMeshRenderManager
{
    private OptimizeMeshRenderManager()
    {
        optimizeMeshRenderLst = new List<OptimizeMeshRender>();
        loadedTexNameLst = new List<string>();
        loadedTexSourceLst = new List<Texture2D>();
        loadedTexRefCountLst = new List<int>();
    }

    private IList<OptimizeMeshRender> optimizeMeshRenderLst;
    #region ABOUT OPTIMIZE-MESH-RENDER ENCAPSULATION
    /// <summary>
    /// Registering the same component twice leaves a single entry.
    /// </summary>
    public void RegistComponent(OptimizeMeshRender _optimizeComponent)
    {
        if (!optimizeMeshRenderLst.Contains(_optimizeComponent))
        {
            optimizeMeshRenderLst.Add(_optimizeComponent);
        }
    }

    public void UnregistComponent(OptimizeMeshRender _optimizeComponent)
    {
        if (optimizeMeshRenderLst.Contains(_optimizeComponent))
        {
            optimizeMeshRenderLst.Remove(_optimizeComponent);
        }
    }
    #endregion

    private IList<string> loadedTexNameLst;
    private IList<Texture2D> loadedTexSourceLst;
    private IList<int> loadedTexRefCountLst;
    #region ABOUT LOAD-UNLOAD TEX
    /// <summary>
    /// Example: two renderers load "A"; the first call loads Texture/Role/A with count 1, the
    /// second returns that same texture with count 2.
    /// </summary>
    public Texture2D LoadTex(string _texName)
    {
        Texture2D textureSource = null;
        if (loadedTexNameLst.Contains(_texName))
        {
            int index = loadedTexNameLst.GetIndex(_texName);
            loadedTexRefCountLst[index]++;
            textureSource = loadedTexSourceLst[index];
        }
        else
        {
            loadedTexNameLst.Add(_texName);
            textureSource = Resources.Load<Texture2D>("Texture/Role/" + _texName);
            loadedTexSourceLst.Add(textureSource);
            loadedTexRefCountLst.Add(1);
        }

        return textureSource;
    }

    public void UnloadTex(string _texName)
    {
        if (!loadedTexNameLst.Contains(_texName))
        {
            MyDebug.LogError("Tex referenced count 0, already unloaded !");
            return;
        }

        int index = loadedTexNameLst.GetIndex(_texName);
        // With count 2 this lowers it to 1; with count 1 the entry leaves all three lists and the
        // asset is unloaded.
        if (loadedTexRefCountLst[index] - 1 > 0)
        {
            loadedTexRefCountLst[index]--;
        }
        else
        {
            loadedTexRefCountLst.RemoveAt(index);
            loadedTexNameLst.RemoveAt(index);
            // The source list has not been shifted yet, so index still points at the texture being
            // unloaded; removing it first would unload the next entry's texture.
            Resources.UnloadAsset(loadedTexSourceLst[index]);
            loadedTexSourceLst.RemoveAt(index);
        }
    }
    #endregion

    #region ABOUT PRINT-INFO
    public override string ToString()
    {
        string printString = "nameLst: " + loadedTexNameLst.Count + "\t\ttexLst: " + loadedTexSourceLst.Count + "\t\ttesRefLst: " + loadedTexRefCountLst.Count + "\n";
        for (int i = 0; i < loadedTexNameLst.Count; i++)
        {
            printString += "\t\t" + loadedTexNameLst[i] + "\t" + loadedTexSourceLst[i].name + "\t" + loadedTexRefCountLst[i] + "\n";
        }
        return printString;
    }
    #endregion
}
