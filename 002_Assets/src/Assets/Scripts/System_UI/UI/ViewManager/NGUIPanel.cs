using UnityEngine;

// 游戏改名的 NGUI 面板：width 为裁剪区宽度，不裁剪时为屏幕宽度
public class NGUIPanel : MonoBehaviour
{
    // 裁剪区大小，(0,0) 表示不裁剪
    public Vector2 clipSize;

    public float width
    {
        get { return clipSize.x > 0f ? clipSize.x : Screen.width; }
    }
}
