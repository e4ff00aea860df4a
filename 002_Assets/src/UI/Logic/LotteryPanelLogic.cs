using UnityEngine;
using DG.Tweening;


/*
 * 该脚本已经过时
 */
public class LotteryPanelLogic: BaseWin
{
}
