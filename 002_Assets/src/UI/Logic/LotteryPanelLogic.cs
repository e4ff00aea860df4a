using UnityEngine;
using DG.Tweening;
using RedDotEnum;
using AdvertisingEnum;
using UnityEngine.UI;


/*
 * 该脚本已经过时
 */
public class LotteryPanelLogic: BaseWin
{
}
