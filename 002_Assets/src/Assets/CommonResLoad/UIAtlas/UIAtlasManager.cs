/*
 * Caches UIAtlas assets loaded from Resources under Atlas/ by name, with reference counts and
 * frames kept in parallel lists at the same index. Releasing an atlas only lowers its count to
 * zero. The atlas is unloaded later in DriveUpdate, once a zero-count atlas has gone more than
 * deltaFrameCount frames since it was last loaded, so an atlas loaded again soon after release
 * comes back from the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAtlasManager
{
    /// <summary>
    /// Grace period, in frames, before a released atlas is unloaded.
    /// </summary>
    private int deltaFrameCount = 500;
    private UIAtlasManager()
    {
        lastUnloadAtlasFrameLst = new List<int>();
        loadedAtlasNameLst = new List<string>();
        loadedAtlasSourceLst = new List<UIAtlas>();
        loadedAtlasRefCountLst = new List<int>();
        lockHelper = new object();
    }

    /// <summary>
    /// Holds the frame of each atlas's most recent LoadAtlas call, which DriveUpdate compares
    /// against.
    /// </summary>
    private IList<int> lastUnloadAtlasFrameLst;
    private IList<string> loadedAtlasNameLst;
    private IList<UIAtlas> loadedAtlasSourceLst;
    private IList<int> loadedAtlasRefCountLst;
    private object lockHelper;
    public UIAtlas LoadAtlas(string _atlasName)
    {
        lock (lockHelper)
        {

            if (loadedAtlasNameLst.Contains(_atlasName))
            {
                int index = loadedAtlasNameLst.GetIndex(_atlasName);
                loadedAtlasRefCountLst[index]++;
                UIAtlas atlasSource = loadedAtlasSourceLst[index];
                // Loading a released atlas (count 0) brings its count back to 1 and restarts its
                // grace period.
                lastUnloadAtlasFrameLst[index] = Time.frameCount;
                return atlasSource;
            }
            else
            {
                loadedAtlasNameLst.Add(_atlasName);
                UIAtlas atlasSource = Resources.Load<UIAtlas>("Atlas/" + _atlasName);
                loadedAtlasSourceLst.Add(atlasSource);
                loadedAtlasRefCountLst.Add(1);
                lastUnloadAtlasFrameLst.Add(Time.frameCount);
                return atlasSource;
            }

        }
    }

    public void UnloadAtlas(string _texName)
    {
        if (!loadedAtlasNameLst.Contains(_texName))
        {
            MyDebug.LogError("Atlas referenced count 0, already unloaded !");
            return;
        }

        int index = loadedAtlasNameLst.GetIndex(_texName);
        if (loadedAtlasRefCountLst[index] - 1 > 0)
        {
            loadedAtlasRefCountLst[index]--;
        }
        else
        {
            // Counts of 1 or less clamp to 0, and the atlas stays cached for DriveUpdate to
            // unload.
            loadedAtlasRefCountLst[index] = 0;
        }
    }

    public void DriveUpdate(bool _condition)
    {
        // A true condition skips this frame's sweep entirely.
        if (_condition)
        {
            return;
        }

        // Walks backwards so RemoveAt does not shift entries not yet visited. Example: an atlas
        // loaded at frame 1000 and then released survives a sweep at frame 1500 and is unloaded at
        // 1501.
        for (int i = lastUnloadAtlasFrameLst.Count - 1; i >= 0; i--)
        {
            if (0 == loadedAtlasRefCountLst[i] && Time.frameCount - lastUnloadAtlasFrameLst[i] > deltaFrameCount)
            {
                unloadAtlas(i);
            }
        }
    }

    private void unloadAtlas(int _index)
    {
        lastUnloadAtlasFrameLst.RemoveAt(_index);
        loadedAtlasRefCountLst.RemoveAt(_index);
        loadedAtlasNameLst.RemoveAt(_index);
        // Unloads the texture of the atlas's sprite material; the source list is read before its
        // own RemoveAt, so the index still matches.
        Resources.UnloadAsset(loadedAtlasSourceLst[_index].spriteMaterial.mainTexture);
        loadedAtlasSourceLst.RemoveAt(_index);
    }

    #region ABOUT PRINT-INFO
    public override string ToString()
    {
        string printString = "nameLst: " + loadedAtlasNameLst.Count + "\t\tatlasLst: " + loadedAtlasSourceLst.Count + "\t\ttesRefLst: " + loadedAtlasRefCountLst.Count + "\n";
        for (int i = 0; i < loadedAtlasNameLst.Count; i++)
        {
            printString += "\t\t" + loadedAtlasNameLst[i] + "\t\t" + (loadedAtlasSourceLst[i] != null ? loadedAtlasSourceLst[i].name : string.Empty) + "\t\t" + loadedAtlasRefCountLst[i] + "\n";
        }
        return printString;
    }
    #endregion
}
