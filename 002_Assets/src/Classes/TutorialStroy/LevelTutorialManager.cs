/*
 * Keeps one active level tutorial and maps tutorial stages to the tutorials assigned in the
 * inspector. Asking for a new stage resets the previous tutorial, which hides its dialog, before
 * switching.
 */
using UnityEngine;

public class LevelTutorialManager : MonoBehaviour
{
    public static LevelTutorialManager m_pIns = null;

    [SerializeField]
    private LevelTutorialBase levelStoryTutorial;
    [SerializeField]
    private LevelTutorialBase level1Tutorial;
    [SerializeField]
    private LevelTutorialBase level2Tutorial;
    [SerializeField]
    private LevelTutorialBase level3Tutorial;
    [SerializeField]
    private LevelTutorialBase level5Tutorial;

    private LevelTutorialBase curLevelTutorial;
    private TUTORIAL_STAGE curTutorialStage;

    private void Awake()
    {
        m_pIns = this;
    }

    public LevelTutorialBase GetCurLevelTutorial(TUTORIAL_STAGE _curTutorialStage)
    {
        // A stage change always swaps tutorials. On the same stage the lookup is retried only
        // while none is cached, which covers a first call whose stage equals the field's default
        // value.
        if (curTutorialStage != _curTutorialStage)
        {
            if (curLevelTutorial != null)
                curLevelTutorial.Reset();

            curTutorialStage = _curTutorialStage;

            curLevelTutorial= swicthLevelTutorial(curTutorialStage);
        }
        else if (null == curLevelTutorial)
        {
            curLevelTutorial = swicthLevelTutorial(_curTutorialStage);
        }

        return curLevelTutorial;
    }

    private LevelTutorialBase swicthLevelTutorial(TUTORIAL_STAGE _curTutorialStage)
    {
        LevelTutorialBase _levelTutorial = null;

        // NONE gives null; any stage other than those named below falls through to level5Tutorial.
        if (_curTutorialStage == TUTORIAL_STAGE.NONE)
        {
        }
        else if (_curTutorialStage == TUTORIAL_STAGE.STORY)
        {
            _levelTutorial = levelStoryTutorial;
        }
        else if (_curTutorialStage == TUTORIAL_STAGE.LV_1)
        {
            _levelTutorial = level1Tutorial;
        }
        else if (_curTutorialStage == TUTORIAL_STAGE.LV_2)
        {
            _levelTutorial = level2Tutorial;
        }
        else if (_curTutorialStage == TUTORIAL_STAGE.LV_3)
        {
            _levelTutorial = level3Tutorial;
        }
        else
        {
            _levelTutorial = level5Tutorial;
        }

        return _levelTutorial;
    }
}
