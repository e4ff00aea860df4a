/*
 * Animates the multiplier progress bar and labels from MultipleSystem's count changes. The change
 * handler only stores a start fill, a target fill and the number of level-ups. refreshProgress,
 * run every frame, moves the displayed fill toward the target by fillRate of the distance per
 * frame, snapping when the next step would reach or pass it. Each level gained first fills the bar
 * to 1, plays the level-up animations and effect, then restarts from 0. With the default 0.03, a
 * full move takes about 34 frames.
 */
using UnityEngine;

public class MultipleView : MonoBehaviour
{
    private bool isUp;
    private float preProgress;
    private float preProgressCopy;
    private float proProgress;
    private int fullCount;
    private int sumCount;
    private int oriLevel;

    [SerializeField] private NGUIProgressBar multipleProgressBar;

    [SerializeField] private UILabel multipleTxt;
    [SerializeField] private Animation multipleAnim;
    [SerializeField] private Animation xMultipleAnim;

    [SerializeField] private GameObject effectRoot;

    [SerializeField] private UILabel multipleNumberTxt; //只负责数字

    [SerializeField] private float fillRate = 0.03f;

    #region

    private void Awake()
    {
        // Assigning replaces any handler already set on the shared MultipleSystem.
        Singleton<MultipleSystem>.Instance.OnMonsterChangeDelegate = onMonsterChangeHandler;
    }

    private void OnEnable()
    {
        multipleTxt.SetText(Singleton<MultipleSystem>.Instance.MultipleLevel + 1);
    }

    /// <summary>
    /// 怪物数改变
    /// </summary>
    /// <param name="_curMonsterCount">当前铃铛数</param>
    /// <param name="_curMultipleData">当前倍数</param>
    private void onMonsterChangeHandler(int _oriMonsterCount, MultipleData _oriData, int _curMonsterCount, MultipleData _curMultipleData)
    {
        // Example: level 2 at 3 of 4, then one kill reaching level 3 at 0 of 5, gives isUp true,
        // preProgress 0.75, proProgress 0 and fullCount 1.
        isUp = (_oriData.Level == _curMultipleData.Level && _oriMonsterCount <= _curMonsterCount) || _oriData.Level < _curMultipleData.Level;
        preProgressCopy = preProgress = _oriMonsterCount * 1f / _oriData.Monsters4Level;
        proProgress = _curMonsterCount * 1f / _curMultipleData.Monsters4Level;
        fullCount = _curMultipleData.Level - _oriData.Level;
        oriLevel = _oriData.Level;
        sumCount = 0;
    }

    private void refreshProgress()
    {
        if (Singleton<MultipleSystem>.Instance.IsMaxLevel)
        {
            multipleTxt.SetText(Singleton<MultipleSystem>.Instance.MultipleLevel);
            multipleProgressBar.SetValue(1f);
            return;
        }
        // The exact float comparison works because reaching the target assigns proProgress
        // directly.
        if (fullCount == 0 && preProgressCopy == proProgress) //未加倍 .. 已停止
        {
            return;
        }
        // Falling fill at the same level, as after a hit or death; the step is negative, and
        // reaching the target spawns an effect.
        if (!isUp)
        {
            if (proProgress >= preProgressCopy + (proProgress - preProgress) * fillRate)
            {
                preProgressCopy = proProgress;
                var effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE3, false);
                effect.transform.parent = effectRoot.transform;
                effect.transform.localPosition = Vector3.zero;
            }
            else
            {
                preProgressCopy += (proProgress - preProgress) * fillRate;
            }
            multipleProgressBar.SetValue(preProgressCopy);
            multipleTxt.SetText(oriLevel + 1);
        }
        else
        {
            if (fullCount > 0)
            {
                // Steps are sized by the distance from the starting fill to a full bar, (1 -
                // preProgress) * fillRate.
                if (1f <= preProgressCopy + (1f - preProgress) * fillRate)
                {
                    preProgressCopy = 1f;
                }
                else
                {
                    preProgressCopy += (1f - preProgress) * fillRate;
                }
                // One level consumed: both fills restart at 0 so later steps use the whole bar as
                // the distance, and the label changes 0.2 s later.
                if (preProgressCopy == 1f)
                {
                    fullCount--;
                    sumCount++;
                    preProgress = 0f;
                    preProgressCopy = 0f;
                    xMultipleAnim.gameObject.SetActive(true);
                    Singleton<InvokeManager>.Instance.Invoke(0.2f, () => multipleTxt.SetText(oriLevel + sumCount + 1));
                    multipleAnim.Play();
                    xMultipleAnim.Play();
                    var mulEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE2, false);
                    mulEffect.transform.parent = effectRoot.transform;
                    mulEffect.transform.localPosition = Vector3.zero;
                    Singleton<InvokeManager>.Instance.Invoke(xMultipleAnim.clip.length, () => xMultipleAnim.gameObject.SetActive(false));

                    // oriLevel + sumCount - 1 is the 0-based index of the level just reached; from
                    // level 2 with one level-up it reads index 2, the level 3 ratio, shown as
                    // X1.4.
                    multipleNumberTxt.SetText("X" + Singleton<MultipleSystem>.Instance.GetMultipleData(oriLevel + sumCount - 1).Ratio);
                }
                else
                {
                    multipleTxt.SetText(oriLevel + sumCount + 1);
                }
                multipleProgressBar.SetValue(preProgressCopy);
            }
            else
            {
                // All level-ups are shown; the fill rises from its current value to the target
                // count fill.
                if (proProgress <= preProgressCopy + (proProgress - preProgress) * fillRate)
                {
                    preProgressCopy = proProgress;
                }
                else
                {
                    preProgressCopy += (proProgress - preProgress) * fillRate;
                }
                multipleProgressBar.SetValue(preProgressCopy);
                multipleTxt.SetText(oriLevel + sumCount + 1);
            }
        }
    }

    private void Update()
    {
        refreshProgress();
    }

    #endregion
}
