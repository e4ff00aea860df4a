/*
 * Plays a level's story dialogs in sequence, with entries supplied by subclasses. Each tap either
 * completes the typing text or moves to the next entry. After the last entry it hides the dialog,
 * starts and unpauses the game, and records that the current level's story was played.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class LevelStoryBase : TutorialDialogBase, ITriggerStoryDialog
{
    [SerializeField]
    protected string contentFileName = "TutorialLv0";

    public abstract override List<Content> ContentLst { get; }

    public virtual void StoryDialogLogic(int _index = -1)
    {
        // The index only moves forward: -1 or a value below the current index keeps it, e.g. at 3,
        // passing 1 stays 3 and passing 5 jumps to 5.
        if (_index != -1 && _index >= DialogIndex)
            DialogIndex = _index;

        destroyDialog();

        this.DialogObj = DialogManager.m_pIns.GetDialogPrefab(this.ContentLst[this.DialogIndex], this, false);

        SoundPlayerController.m_pIns.PlaySoundByName(ContentLst[DialogIndex].RoleSoundName);
    }

    public void Reset()
    {
        DialogIndex = 0;
        destroyDialog();
    }

    public override void Invoke_NextAction()
    {
        if (UIDialogShow.m_pIns.ShowOver)
        {
            this.DialogObj.transform.localPosition = this.DialogObj.to;
            this.DialogObj.Finish();
            if (this.ContentLst.Count - 1 == this.DialogIndex)
            {
                this.destroyDialog();

                MainCameraAnimController.m_pIns.RealyStartGame();
                GameUIController.m_pIns.PauseGame(false);

                Singleton<LevelStoryManager>.Instance.RecordPlay(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            }
            else
            {
                StoryDialogLogic(DialogIndex + 1);
            }
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
}
