/*
 * Drives the PK-mode tutorial pop-ups, each opened by index with an optional callback. Its eleven
 * entries are read in order from a CSV file. A tap while the text is still typing only reveals the
 * full text. The next tap parks the dialog and runs that entry's action, then the stored callback.
 * Most actions unpause the game and set a flag recording that the tutorial step was seen. Opening
 * a dialog calls GameEndOpenUI, and hiding a visible one calls GameStartCloseUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PKTutorialDialogManager : TutorialDialogBase
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last; other code reaches the dialog
    /// through it.
    /// </summary>
    public static PKTutorialDialogManager m_pIns = null;

    /// <summary>
    /// Callback from the latest TutorialDialogLogic call; each call replaces it, and
    /// Invoke_NextAction runs it after the entry's own action.
    /// </summary>
    private Action callBack;

    private void Awake()
    {
        m_pIns = this;
    }

	public override List<Content> ContentLst
    {
        get
        {
            // Built once on first read and cached in contentLst; later reads return the same list.
            if (this.contentLst == null)
            {
                var lst = CSVTools.LoadAndAnalyse<TutroailDialogContnet>("CSV/" + "PKTutroailDialog");
                // CSV rows are taken in order, so entry n uses row n and the file needs at least
                // eleven rows.
                var i = 0;
                this.contentLst = new List<Content>()
               {
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);

                           LocalInfoLogic.m_pIns.SetInt("TitanTutorial", 1);
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);
                           LocalInfoLogic.m_pIns.SetInt("LightningTutorial", 1);
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);
                           LocalInfoLogic.m_pIns.SetInt("ShieldTutorial", 1);
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           // Unlike most entries this one does not unpause the game; it shows the
                           // resurrect tip and forces a revive instead.
                           destroyDialog();
                           GameUIController.m_pIns.ShowTutorialResurrectTip();
                           MainPanelLogic.m_pIns.ForceRevive();                      
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);
                           StudyItem.FruitEatTutorialState = 1;
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);
                           StudyItem.NumberEatTutorialState = 1;
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);
                           LocalInfoLogic.m_pIns.SetInt("EatMonsterPauseTip", 1);
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           DialogManager.m_pIns.ResetArrowTip();

                           Singleton<GameRunningInfo>.Instance.CookCanFailTutorial = true;
                           GameRunningData.m_pIns.StartCookCanFailTutorial = false;
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           DialogManager.m_pIns.ForceClick(new Vector3(-77, 445, 0),"FingerAnim");
                       },322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           DialogManager.m_pIns.ResetArrowTip();
                           
                           Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial = -1;
                           GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff = false;
                       }, 322f),
                   new Content(lst[i++],()=>
                       {
                           destroyDialog();
                           GameUIController.m_pIns.PauseGame(false);
                           Singleton<GameRunningInfo>.Instance.BeLightningTutorial = true;
                       }, 322f)
                   };
            }
            return this.contentLst;
        }
    }

    public void TutorialDialogLogic(int _index, Action _callBack)
    {
        DialogIndex = _index;
        callBack = _callBack;
        // Hides any dialog still showing before the new one is built; that hide calls
        // GameStartCloseUI, which the GameEndOpenUI below then follows.
        destroyDialog();

        this.DialogObj = DialogManager.m_pIns.GetDialogPrefab(this.ContentLst[_index], this, true);
        SoundPlayerController.m_pIns.PlaySoundByName(ContentLst[DialogIndex].RoleSoundName);

        UILogic.m_pIns.GameEndOpenUI();
    }

    protected override void destroyDialog()
    {
        if (this.DialogObj != null)
        {
            // The dialog object is kept and parked far off-screen rather than destroyed; the UI
            // close call runs only when a dialog exists.
            this.DialogObj.transform.localPosition = Vector3.one * 10000;

            UILogic.m_pIns.GameStartCloseUI();
        }
    }

    public override void Invoke_NextAction()
    {
        // A first tap while text is still typing only reveals it all, which sets ShowOver; the
        // next tap finishes the dialog, runs the entry's action and then the stored callback.
        if (UIDialogShow.m_pIns.ShowOver)
        {
            this.DialogObj.transform.localPosition = this.DialogObj.to;
            this.DialogObj.Finish();
            this.ContentLst[this.DialogIndex].NextAction();

            if (callBack != null)
            {
                callBack();
            }
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
}
