/*
 * Builds the level 1 tutorial's dialog steps on first read, from the CSV file named by
 * contentFileName. Rows 0 to 5 are each paired with the action that runs when that dialog is
 * advanced. The first two steps point an arrow and call TutorialDialogLogic with the next index.
 * The other steps hide the dialog and either resume the game or show a forced-click finger.
 * TutorialDialogLogic only goes on to the base logic while the tutorial progress is LV_1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新手引导，第1关引导
/// </summary>
public class Level1Tutorial : LevelTutorialBase
{
    public override List<Content> ContentLst
    {
        get
        {
            // Built once and cached in contentLst; the CSV must hold at least six rows, or the
            // direct indexing below throws.
            if (contentLst == null)
            {
                IList<TutorialDialogContent> tutorialDialogContentLst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>()
                {
                    new Content(tutorialDialogContentLst[0],()=>
                    {
                        DialogManager.m_pIns.ArrowTip(new Vector3(-65.49f,423f),Vector3.zero,"TuturialArrow");
                        TutorialDialogLogic(1);
                    }),
                    new Content(tutorialDialogContentLst[1],()=>
                    {
                        DialogManager.m_pIns.ArrowTip(new Vector3(61.51f,378f),Vector3.zero,"TuturialArrow");
                        TutorialDialogLogic(2);
                    }),
                    new Content(tutorialDialogContentLst[2],()=>
                    {
                        // Ends the arrow walkthrough: hides the dialog, removes the arrow and
                        // unpauses play.
                        destroyDialog();
                        DialogManager.m_pIns.ResetArrowTip();
                        GameUIController.m_pIns.PauseGame(false);
                    }),
                    new Content(tutorialDialogContentLst[3],()=>
                    {
                        destroyDialog();
                        DialogManager.m_pIns.ForceClick(new Vector3(30f, 465f, 0f), "FingerAnim", null, 1f);
                    }),
                    new Content(tutorialDialogContentLst[4],()=>
                    {
                        destroyDialog();
                        DialogManager.m_pIns.ForceClick(new Vector3(-140f, 270f, 0f), "FingerAnim", null, 1f);
                    }),
                    new Content(tutorialDialogContentLst[5],()=>
                    {
                        destroyDialog();
                        DialogManager.m_pIns.ForceClick(new Vector3(120f, 445f, 0f), "FingerAnim", null, 1f);
                    })
                };
            }
            return contentLst;
        }
    }

    public override bool TutorialDialogLogic(int _index = -1)
    {
        // Outside stage LV_1 nothing runs and false is returned, so the arrow steps above do not
        // move the tutorial on in other stages.
        if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        return base.TutorialDialogLogic(_index);

        return false;
    }
}
