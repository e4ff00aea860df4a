/*
 * Builds the level 2 tutorial's thirteen dialog steps on first read, from the CSV file named by
 * contentFileName. Each row is paired with the action that runs when that dialog is advanced. Most
 * steps hide the dialog and then do one of three things: point a forced-click finger at a fixed
 * screen spot, turn on the attack tutorial flag, or resume the paused game. The list is cached in
 * contentLst, so the CSV is read only once per object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新手引导，第2关引导
/// </summary>
public class Level2Tutorial : LevelTutorialBase
{
    public override List<Content> ContentLst
    {
        get
        {
            if (contentLst == null)
            {
                // The CSV must hold at least thirteen rows, since indices 0 to 12 are read
                // directly.
                IList<TutorialDialogContent> tutorialDialogContentLst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>()
                {
                    new Content(tutorialDialogContentLst[0],()=>
                    {
                        destroyDialog();
                        
                        DialogManager.m_pIns.ForceClick(new Vector3(30f, 220f, 0f), "FingerAnim", null, 1f);
                    }),
                    new Content(tutorialDialogContentLst[1],()=>
                    {
                        destroyDialog();

                        // Enables the attack tutorial through a static flag; this step hides the
                        // dialog and shows no finger.
                        TutorialAttack.AtkTutorialFlag = true;

                    }),
                    new Content(tutorialDialogContentLst[2],()=>
                    {
                        destroyDialog();

                        GameUIController.m_pIns.PauseGame(false);
                    }),
                    new Content(tutorialDialogContentLst[3],()=>
                    {
                        destroyDialog();

                        // Plays FingerAnim_3, and after its clip length divided by speed checks
                        // the open panel. Only if the level choice panel is showing does it add
                        // the regular finger at the same spot and an arrow rotated -146 degrees on
                        // z.
                        DialogManager.m_pIns.ForceClick(new Vector3(-180f,1010f),"FingerAnim_3",()=>
                        {
                            if(UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
                            {
                                DialogManager.m_pIns.ForceClick(new Vector3(-180f,1010f),"FingerAnim",null,1f);
                                DialogManager.m_pIns.ArrowTip(new Vector3(-119f,825f),new Vector3(0f,0f,-146f),"TuturialArrow");
                            }
                        },1f);
                    }),
                    //  book
                    new Content(tutorialDialogContentLst[4],()=>
                    {
                        destroyDialog();

                        DialogManager.m_pIns.ForceClick(new Vector3(130f,665f),"FingerAnim",null,1f);
                    }),
                    //  莉莉丝 洞察之眼 0关
                    new Content(tutorialDialogContentLst[5],()=>
                    {
                        destroyDialog();

                        // Blocks scrolling on the powerups panel before the finger is placed at a
                        // fixed position on it.
                        PowerupsPanelLogic.m_pIns.BanScrollBar();

                        DialogManager.m_pIns.ForceClick(new Vector3(-55f,790f),"FingerAnim",null,1f);
                    }),
                    // 佳佳 灼伤 1关
                    new Content(tutorialDialogContentLst[6],()=>
                    {
                        destroyDialog();

                        DialogManager.m_pIns.ForceClick(new Vector3(-180f,1010f),"FingerAnim",null,1f);
                    }),
                    //  商城 守护之灵
                    new Content(tutorialDialogContentLst[7],()=>
                    {
                        destroyDialog();

                        DialogManager.m_pIns.ForceClick(new Vector3(175f,340f),"FingerAnim",null,1f);
                    }),
                    //  返回
                    new Content(tutorialDialogContentLst[8],()=>
                    {
                        destroyDialog();

                        DialogManager.m_pIns.ForceClick(new Vector3(-81f,455f),"FingerAnim",null,1f);
                    }),
                    //  开始战斗
                    new Content(tutorialDialogContentLst[9],()=>
                    {
                        destroyDialog();

                        // Clears the arrow raised in the level choice step before the final finger
                        // of this sequence.
                        DialogManager.m_pIns.ResetArrowTip();

                        DialogManager.m_pIns.ForceClick(new Vector3(35f,634f),"FingerAnim",null,1f);
                    }),
                    new Content(tutorialDialogContentLst[10],()=>
                    {
                        // The last three steps only hide the dialog; the final one also clears any
                        // arrow still showing.
                        destroyDialog();
                    }),

                    new Content(tutorialDialogContentLst[11],()=>
                    {
                        destroyDialog();
                    }),
                    new Content(tutorialDialogContentLst[12],()=>
                    {
                        destroyDialog();
                        DialogManager.m_pIns.ResetArrowTip();
                    })
                };
            }
            return contentLst;
        }
    }
}
