/*
 * Runs the mud-wiping minigame after a mud trap: StartErase shows the first mud sprite and takes
 * the trap's CountFactor as swipes per stage, and Update then reads touch 0 each frame. A swipe
 * counts when the finger moves far enough from its start point, and the next one counts only after
 * the finger turns back. Every countToChange swipes advance to the next sprite, and passing the
 * last sprite calls endErase, which plays the clearing animation, sound and effect.
 */
using UnityEngine;

//处理泥地的脚本,除了陷阱触发处理外，挂在泥水上的

public class MudTrpLogic : MonoBehaviour
{
    public static MudTrpLogic m_pIns;

    //6个泥丸
    public GameObject[] MudText;
    //手的划屏动画
    public GameObject FingerAnim;
    //泥丸消失动画
    public Animation MudDisappear;
    //开始擦除泥丸
    public bool StartEraseMud = false;

    /// <summary>
    /// Index of the visible mud sprite; reaching MudText.Length ends the wipe.
    /// </summary>
    private int curEraseCount;
    private int countToChange = 3;
    //擦泥丸的最低距离
    private static int ERASEDISTANCE = 200;

    /// <summary>
    /// Swipes counted toward the current stage; reset to 0 each time the stage advances.
    /// </summary>
    private int tagEraseNum;

    /// <summary>
    /// True after a swipe is counted, until the finger reverses direction.
    /// </summary>
    private bool startBack = false;

    /// <summary>
    /// Vector2.zero marks that no swipe start is recorded yet; the next Moved touch sets it.
    /// </summary>
    private Vector2 eraseStartPoint = Vector2.zero;
    private Vector2 eraseCurPoint;
    /// <summary>
    /// Farthest point reached on the current outward swipe.
    /// </summary>
    private Vector2 eraseTipPoint;

    private bool tag = false;

    void Awake()
    {
        m_pIns = this;
    }

    public void StartErase(MudTrp _mudTrp)
    {
        hidAllMud();

        MudText[0].SetActive(true);
        eraseStartPoint = Vector2.zero;
        FingerAnim.SetActive(true);
        curEraseCount = 0;
        tagEraseNum = 0;
        countToChange = _mudTrp.CountFactor;
       
        SoundController.m_pIns.PlaySoundByName("Mud", false);
        SoundController.m_pIns.PlaySoundByName("Clean hand", false);
        StartEraseMud = true;

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Pk_Trriger_Mud);

        }

    }

    private void hidAllMud()
    {
        for (int i = 0; i < MudText.Length; i++)
        {
            MudText[i].SetActive(false);
        }
        // Needs at least one sprite, or the index is -1; the last sprite is reset to full opacity.
        MudText[MudText.Length - 1].GetComponent<UISprite>().alpha = 1;
    }

    public void ResetMud()
    {
        hidAllMud();
        StartEraseMud = false;
        tag = false;
        eraseStartPoint = Vector2.zero;
        FingerAnim.SetActive(false);
    }

    private void endErase()
    {
        StartEraseMud = false;
        eraseStartPoint = Vector2.zero;
        MudDisappear.Play("MudAnim5");
        SoundController.m_pIns.PlaySoundByName("Clean Over", false);

        GameObject goEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MUDFINISH, false);
        goEffect.transform.parent = this.transform;
        goEffect.transform.localPosition = new Vector3(0, 0, 0);
        goEffect.transform.localEulerAngles = new Vector3(90, 0, 0);
        UnityEngine.Object.Destroy(goEffect, 2);

        FingerAnim.SetActive(false);

    }

    private void changeMudText()
    {
        // Index 0 has no previous sprite, and an index equal to Length is left to whetherEndErase.
        if (curEraseCount >= 1 && curEraseCount < MudText.Length)
        {
            MudText[curEraseCount - 1].SetActive(false);
            MudText[curEraseCount].SetActive(true);
        }
    }

    private void whetherEndErase()
    {
        if (curEraseCount >= MudText.Length)
        {
            endErase();
        }
    }

    private void DistinguishPlatform()
    {

        if (StartEraseMud && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                //松手了就重新定位开始点
                eraseStartPoint = Vector2.zero;
                //重置退回开关
                startBack = false;
            }
        }

        if (StartEraseMud && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (eraseStartPoint == Vector2.zero)
                {
                    eraseStartPoint = Input.touches[0].position;
                    SoundController.m_pIns.StopSound("Clean hand");
                }

                eraseCurPoint = Input.touches[0].position;
                tag = true;
            }
        }
    }

    /// <summary>
    /// 擦除泥地数量的判定
    /// </summary>
    private void eraseJudge()
    {
        DistinguishPlatform();
        if (tag)
        {
            if (startBack)
            {
                // These compare the start point and the current point as seen from the tip: when
                // both lie on the same side on each axis, the finger has turned back toward where
                // it began.
                float oldX1 = eraseTipPoint.x - eraseStartPoint.x;
                float newX1 = eraseTipPoint.x - eraseCurPoint.x;
                float oldY1 = eraseTipPoint.y - eraseStartPoint.y;
                float newY1 = eraseTipPoint.y - eraseCurPoint.y;

                //坐标有重合
                if (oldX1 < 0 && newX1 < 0 && oldY1 < 0 && newY1 < 0 ||
                    oldX1 > 0 && newX1 > 0 && oldY1 > 0 && newY1 > 0 ||
                    oldX1 < 0 && newX1 < 0 && oldY1 > 0 && newY1 > 0 ||
                    oldX1 > 0 && newX1 > 0 && oldY1 < 0 && newY1 < 0)
                {
                    // The reversal point becomes the new start, so the return sweep is measured as
                    // the next swipe.
                    eraseStartPoint = eraseCurPoint;
                    startBack = false;
                }
                else
                {
                    eraseTipPoint = eraseCurPoint;
                }
            }
            else
            {
                //比较初始点到现在点的距离
                float dis = (eraseStartPoint.x - eraseCurPoint.x) * (eraseStartPoint.x - eraseCurPoint.x) + (eraseStartPoint.y - eraseCurPoint.y) * (eraseStartPoint.y - eraseCurPoint.y);
                //擦屏幕开始折返
                if (dis > ERASEDISTANCE)
                {
                    // dis is a squared distance, so 200 means about 14.1 px: from (100,100) to
                    // (110,111) gives 100 + 121 = 221, which counts.
                    startBack = true;
                    tagEraseNum++;

                    // With countToChange 2 and six sprites, for example, stages advance on swipes
                    // 2, 4, 6, 8 and 10, and swipe 12 ends the wipe.
                    if (tagEraseNum >= countToChange)
                    {
                        tagEraseNum = 0;
                        curEraseCount++;
                        changeMudText();
                    }

                    whetherEndErase();
                    //重置折返点从目前往回走开始算距离
                    eraseTipPoint = eraseCurPoint;
                }
            }
            tag = false;
        }
    }

    void Update()
    {
        eraseJudge();
    }



}
