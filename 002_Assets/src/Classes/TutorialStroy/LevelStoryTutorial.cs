/*
 * Defines the opening tutorial's ten dialog entries, read in order from the CSV named by
 * contentFileName. Most entries just open the next one through TutorialDialogLogic, so the chain
 * continues only while tutorials are enabled. One entry loads level 1 and brings up the main and
 * init panels. The last starts the game and hands over to the LV_1 tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStoryTutorial : LevelTutorialBase
{
    public override List<Content> ContentLst
    {
        get
        {
            if (this.contentLst == null)
            {
                var lst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                var i = 0;
                this.contentLst = new List<Content>()
               {
                   new Content(lst[i++],()=>TutorialDialogLogic(1)),
                   new Content(lst[i++],()=>TutorialDialogLogic(2)),
                   new Content(lst[i++],()=>TutorialDialogLogic(3)),
                   new Content(lst[i++],()=>TutorialDialogLogic(4)),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           // This entry does not open index 5; it hides the dialog and sets up
                           // level 1, and the chain picks up again from entry 5's own action.
                           var levelId = 1;

                           Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(levelId);
                           Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
                           // The first road type comes from the level's box content info, looked
                           // up by the same level id as the road config.
                           SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance.GetLevelInfo(levelId).InitSceneType;

                           GameUIController.m_pIns.Invoke_StartLevelGame();
                           CharacterManager.m_pIns.HideAll();

                           MainPanelLogic.m_pIns.InitShow();
                           UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
                           UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

                       }),
                   new Content(lst[i++],()=>TutorialDialogLogic(6)),
                   new Content(lst[i++],()=>TutorialDialogLogic(7)),
                   new Content(lst[i++],()=>TutorialDialogLogic(8)),
                   new Content(lst[i++],()=>
                       {
                           MainCameraAnimController.m_pIns.StartGameTruly();
                           destroyDialog();
                           RoleRunLogic.m_pIns.PlayHeroSound("Appear2");
                           // Switching to the LV_1 stage and starting it ends this story chain.
                           TutorialManager.m_pIns.SwitchTutorial(TUTORIAL_STAGE.LV_1).StartTutorial();
                       })};
            }
            return this.contentLst;
        }
    }
}
