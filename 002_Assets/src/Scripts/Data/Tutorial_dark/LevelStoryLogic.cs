/*
 * Keeps one LevelStory component per level id; each is created on first request and reused
 * afterwards. It also answers, from the StoryLvConfig CSV, whether a level has a story.
 * Played-state records go to LocalInfoLogic only when allowMultiLevelStoryState is true.
 */
using System.Collections.Generic;

public class LevelStoryManager
{
    private IList<StoryLvConfig> storyLvConfigLst;
    public IList<StoryLvConfig> StoryLvConfigLst
    {
        get
        {
            if (storyLvConfigLst == null)
            {
                storyLvConfigLst = CSVTools.LoadAndAnalyse<StoryLvConfig>("CSV/StoryLvConfig");
            }
            return storyLvConfigLst;
        }
    }

    public bool ContainStory(int _levelIndex)
    {
        // The count check runs first, so an index past the table, e.g. 10 with 10 rows, returns
        // false without indexing.
        return StoryLvConfigLst.Count > _levelIndex && StoryLvConfigLst[_levelIndex].HasStory == 1 ;
    }

    private LevelStory curLevelStory;
    /// <summary>
    /// Kept in step with levelStoryLst: the id at position i belongs to the story at position i.
    /// </summary>
    private IList<int> levelStoryIdLst;

    public IList<int> LevelStoryIdLst
    {
        get
        {
            return levelStoryIdLst;
        }
    }
    private IList<LevelStory> levelStoryLst;

    private bool allowMultiLevelStoryState = false;

    private LevelStoryManager()
    {
        levelStoryLst = new List<LevelStory>();
        levelStoryIdLst = new List<int>();
    }

    public LevelStory GetCurLeveStory(int _levelId)
    {
        if (!levelStoryIdLst.Contains(_levelId))
        {
            levelStoryIdLst.Add(_levelId);
            // The first request for an id creates a GameObject named StoryLv<id> to hold the new
            // story component.
            UnityEngine.GameObject newObj = new UnityEngine.GameObject("StoryLv" + _levelId);
            LevelStory levelStory = newObj.AddComponent<LevelStory>();
            levelStory.Init(_levelId);
            curLevelStory = levelStory;
            levelStoryLst.Add(levelStory);
            return curLevelStory;
            
        }
        int i = 0;
        for (; i < levelStoryIdLst.Count; i++)
        {
            if (levelStoryIdLst[i] == _levelId)
            {
                break;
            }
        }
        // Reuses the story at the matching position and resets it before returning it.
        curLevelStory = levelStoryLst[i];
        curLevelStory.Reset();
        return curLevelStory;
    }

    public void RecordPlay(int _levelId)
    {
        // While allowMultiLevelStoryState is false nothing is written, and IsLevelPlayed returns
        // false.
        if(!allowMultiLevelStoryState)return;

        // Written and read under the same key, LevelPaly<id>; both methods must keep that exact
        // string.
        LocalInfoLogic.m_pIns.SetInt("LevelPaly" + _levelId, 1);
    }

    public bool IsLevelPlayed(int _levelId)
    {
        if (!allowMultiLevelStoryState) return false;

        return LocalInfoLogic.m_pIns.GetInt("LevelPaly" + _levelId, 0) == 1;
    }
}
