/*
 * Base for level tutorials whose dialogs open only while tutorials are enabled. Opening an entry
 * hides the current dialog, builds the new one, plays its role sound and stores the index in
 * TutorialControl.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class LevelTutorialBase : TutorialDialogBase, ITriggerTutorialDialog
{
    [SerializeField]
    protected string contentFileName = "TutorialLv0";

    public abstract override List<Content> ContentLst { get; }

    public virtual bool TutorialDialogLogic(int _index)
    {
        // Returns false and shows nothing when tutorials are off, so callers can tell whether the
        // step ran.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            TutorialDialogLogicNew(_index);
            return true;
        }
        return false;
    }

    public virtual void TutorialDialogLogicNew(int _index)
    {
        DialogIndex = _index;
        destroyDialog();

        this.DialogObj = DialogManager.m_pIns.GetDialogPrefab(this.ContentLst[this.DialogIndex], this, true);

        SoundPlayerController.m_pIns.PlaySoundByName(ContentLst[DialogIndex].RoleSoundName);

        Singleton<TutorialControl>.Instance.TutorialIndex = _index;
    }

    public void Reset()
    {
        destroyDialog();
    }
}
