/*
 * Builds the level 5 tutorial's twelve dialog steps on first read, from the CSV named by
 * contentFileName. Each row is paired with its advance action. Several steps chain directly to
 * another dialog through TutorialDialogLogicNew, as in 0 to 1 to 2 to 3 and 5 to 6 to 7. Other
 * steps hide the dialog and start or resume play. Both of the last two steps switch the tutorial
 * progress to FINISH.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level5Tutorial : LevelTutorialBase
{
    public override List<Content> ContentLst
    {
        get
        {
            if (contentLst == null)
            {
                // The CSV must hold at least twelve rows, since indices 0 to 11 are read directly.
                IList<TutorialDialogContent> tutorialDialogContentLst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>()
                {
                    new Content(tutorialDialogContentLst[0],()=>
                    {
                        // Each chained step passes the index of the row right after its own.
                        TutorialDialogLogicNew(1);
                    }),
                    new Content(tutorialDialogContentLst[1],()=>
                    {
                        TutorialDialogLogicNew(2);
                    }),
                    new Content(tutorialDialogContentLst[2],()=>
                    {
                        TutorialDialogLogicNew(3);
                    }),/*开始第一次游戏*/
                    new Content(tutorialDialogContentLst[3],()=>
                    {
                        destroyDialog();

                        // Hides the dialog and hands off to the camera animation controller to
                        // start the first play.
                        MainCameraAnimController.m_pIns.RealyStartGame();
                    }),
                    new Content(tutorialDialogContentLst[4],()=>
                    {
                        destroyDialog();

                        GameUIController.m_pIns.PauseGame(false);
                    }),
                    new Content(tutorialDialogContentLst[5],()=>
                    {
                        TutorialDialogLogicNew(6);
                    }),
                    new Content(tutorialDialogContentLst[6],()=>
                    {
                        TutorialDialogLogicNew(7);
                    }),/*开始第二次游戏,earth*/
                    new Content(tutorialDialogContentLst[7],()=>
                    {

                        destroyDialog();
                        
                        GameUIController.m_pIns.PauseGame(false);
                    }),

                    new Content(tutorialDialogContentLst[8],()=>
                    {
                        destroyDialog();
                        // Clears any arrow before unpausing, unlike the otherwise identical step
                        // before it.
                        DialogManager.m_pIns.ResetArrowTip();

                        GameUIController.m_pIns.PauseGame(false);
                    }),

                    new Content(tutorialDialogContentLst[9],()=>
                    {
                        TutorialDialogLogicNew(10);
                    }),

                    new Content(tutorialDialogContentLst[10],()=>
                    {
                        destroyDialog();

                        // Either of the last two steps ends the tutorial, whichever is reached.
                        Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.FINISH);
                    }),
                    new Content(tutorialDialogContentLst[11],()=>
                    {
                        destroyDialog();

                        Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.FINISH);
                    })
                };
            }
            return contentLst;
        }
    }
}
