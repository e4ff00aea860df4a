/*
 * Writes the bonus as "+value" into the label and reads the length of the Animation's default
 * clip, or 0 if either is missing.
 */
using UnityEngine;

// 局内加成提示动画：显示加成数值，AnimLength 为动画时长（播完后回收）
public class BuffTipAnim : MonoBehaviour
{
    [SerializeField]
    private UILabel buffTxt;

    public float AnimLength
    {
        get
        {
            Animation anim = GetComponent<Animation>();
            return anim != null && anim.clip != null ? anim.clip.length : 0f;
        }
    }

    public void SetBuff(int _buffValue)
    {
        buffTxt.SetText("+" + _buffValue);
    }
}
