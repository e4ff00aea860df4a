/*
 * Turns the CSV file StoryLv<levelId> into a list of story dialogs without advance actions, built
 * once on first read and then cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStory : LevelStoryBase
{
    /// <summary>
    /// Must run before ContentLst is first read, because the list is cached; level 3 reads
    /// CSV/StoryLv3.
    /// </summary>
    public void Init(int _levelId)
    {
        contentFileName = "StoryLv" + _levelId;
    }

    public override List<Content> ContentLst
    {
        get
        {
            if (contentLst == null)
            {
                IList<TutorialDialogContent> tutorialDialogContentLst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>();
                int i = 0;

                // The loop and the add after it together cover every row, each with a null action.
                for (i = 0 ; i < tutorialDialogContentLst.Count - 1 ; ++i)
                {
                    contentLst.Add(new Content(tutorialDialogContentLst[i],null));
                }
                contentLst.Add(new Content(tutorialDialogContentLst[i],null));
            }
            return contentLst;
        }
    }
}
