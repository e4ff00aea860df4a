/*
 * Builds the level 3 tutorial's three dialog steps on first read, from the CSV named by
 * contentFileName. The first two steps hide the dialog, clear the finger and arrow, and resume the
 * game. The last step hides the dialog, moves the tutorial to stage LV_5 and sets UpgradeTutorial
 * to force item use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新手引导，第3关引导
/// </summary>
public class Level3Tutorial : LevelTutorialBase
{
    public override List<Content> ContentLst
    {
        get
        {
            if (contentLst == null)
            {
                IList<TutorialDialogContent> tutorialDialogContentLst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>()
                {
                    new Content(tutorialDialogContentLst[0],()=>
                    {
                        destroyDialog();
                        // Both pointers are cleared here, so none left by an earlier step stays on
                        // screen after play resumes.
                        DialogManager.m_pIns.ResetForceClick();
                        DialogManager.m_pIns.ResetArrowTip();

                        GameUIController.m_pIns.PauseGame(false);
                    }),
                    new Content(tutorialDialogContentLst[1],()=>
                    {
                        destroyDialog();
                        DialogManager.m_pIns.ResetForceClick();
                        DialogManager.m_pIns.ResetArrowTip();

                        GameUIController.m_pIns.PauseGame(false);
                    }),
                    new Content(tutorialDialogContentLst[2],()=>
                    {
                        destroyDialog();

                        // The stage switch comes before the flag is set, both on advancing from
                        // the final dialog.
                        Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.LV_5);

                        Singleton<UpgradeTutorial>.Instance.IsForceUseItem = true;
                    })
                };
            }
            return contentLst;
        }
    }
}
