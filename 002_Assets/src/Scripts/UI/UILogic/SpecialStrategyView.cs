/*
 * Extends GiftStrategyView with a step that hides all strategy panels and the finger animation for
 * the claimed-package view.
 */
using UnityEngine;

public class SpecialStrategyView : GiftStrategyView 
{
    public void ShowGetPackage()
    {
        strategyA.SetActive(false);
        strategyB.SetActive(false);
        strategyC.SetActive(false);
        strategyMM.SetActive(false);
        fingerAnim.gameObject.SetActive(false);
    }
}
