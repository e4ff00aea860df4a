using UnityEngine;

// 游戏改名的 NGUI 进度条（value 取 0~1）
public class NGUIProgressBar : UIProgressBar
{
}
