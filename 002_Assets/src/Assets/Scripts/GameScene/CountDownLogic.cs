/*
 * Shows a resume countdown while the game is paused. CountDownStart shows the mask and the first
 * sprite and arms a 4-second timer. Update decrements the timer only while GameUIController
 * reports paused, and when it runs out CountDownEnd hides everything, unpauses the game and
 * resumes the role's animation. OnSafeCountDownEnd finishes an active countdown early, and Reset
 * clears the state without unpausing.
 */
using UnityEngine;

public class CountDownLogic : MonoBehaviour
{
    public static CountDownLogic m_pIns;

    /// <summary>
    /// Sized from CountDownTime to 4 slots; the Inspector can still set a different length.
    /// </summary>
    public UISprite[] CountDownSprite = new UISprite[(int)CountDownTime];
    /// <summary>
    /// Index of the next sprite to show; it counts down from 3 to 0.
    /// </summary>
    private int nowNumber = 3;
    public GameObject Mask;

    public static readonly float CountDownTime = 4;
    private float countDownTimer;
    private bool needCountDown = false;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < CountDownSprite.Length; i++)
        {
            CountDownSprite[i].gameObject.SetActive(false);
        }
    }

    public void CountDownStart()
    {
        Mask.SetActive(true);
        countDownTimer = CountDownTime;
        needCountDown = true;
        CountDownSprite[0].gameObject.SetActive(true);
    }

    public void CountDownEnd()
    {
        countDownTimer = 0;
        nowNumber = 3;
        needCountDown = false;
        Init();
        Mask.SetActive(false);
        GameUIController.m_pIns.PauseGame(false);
        RoleControl.m_pIns.ContinueAnim();
    }

    void Update()
    {
        countDown();
    }

    //倒计时
    private void countDown()
    {
        // While the game is not paused the timer stays frozen rather than ending.
        if (GameUIController.m_pIns.m_PauseGame && needCountDown)
        {
            countDownTimer -= Time.deltaTime;
            if (countDownTimer < 0)
            {
                CountDownEnd();
                return;
            }
            // Starting from 4, the first frame leaves about 3.98, ceil 4 minus 1 is 3, so sprite 3
            // shows; at 2.99 sprite 2 shows, and so on down to sprite 0.
            if (Mathf.CeilToInt(countDownTimer)-1 == nowNumber)
            {
                // Every sprite is hidden first so that only the current number is visible.
                Init();
                CountDownSprite[Mathf.CeilToInt(countDownTimer)-1].gameObject.SetActive(true);
                CountDownSprite[Mathf.CeilToInt(countDownTimer)-1].transform.GetComponent<TweenScale>().ResetToBeginning();
                CountDownSprite[Mathf.CeilToInt(countDownTimer) - 1].transform.GetComponent<TweenScale>().PlayForward();
                nowNumber--;
            }
        }
    }

    //暂停面板打开时，结束正在进行的倒计时
    public void OnSafeCountDownEnd()
    {
        if (needCountDown)
            CountDownEnd();
    }

    public void Reset()
    {
        countDownTimer = 0;
        nowNumber = 3;
        needCountDown = false;
        Init();
        Mask.SetActive(false);
    }
}
