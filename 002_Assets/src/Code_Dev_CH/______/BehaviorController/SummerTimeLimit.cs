/*
 * Counts down the summer package offer once per scaled second and shows the remaining time on a
 * label. When the time reaches zero it closes the package through PopPackageLogic. Once
 * SetPackageNumCountDown is called, it also lowers a displayed package number every 0.1 scaled
 * seconds. StopCountDown halts both, and StartCountDown restarts only the time.
 */
using UnityEngine;

/// <summary>
/// 夏日限时礼包的倒计时
/// </summary>
public class SummerTimeLimit : MonoBehaviour
{
    [SerializeField]
    private int seconds = 60;

    [SerializeField]
    private int packageCounts = 600;

    [SerializeField]
    private int numRatio = 1;
    public bool startPackageNumCountDown = false;
    /// <summary>
    /// Starts false, so the countdown runs from the first frame even without StartCountDown.
    /// </summary>
    private bool countDownOver = false;
    [SerializeField]
    private UILabel lastTimeTxt;
    private float timer = 0f;
    private float timer2 = 0f;

	public void StartCountDown() {
		timer = 0f;       
        // Restarting always uses 60 seconds, regardless of the serialized value.
        seconds = 60;
        countDownOver = false;
    }

    public void StopCountDown() {
		countDownOver = true;
        startPackageNumCountDown = false;
    }

    void Update()
    {
        if (countDownOver)
        {
            return;
        }


        // numRatio speeds the clock up. For example, with 2, one label second passes every half
        // real second.
        timer += Time.deltaTime * numRatio;
		// The close happens on the frame after the label shows 00, because seconds is checked
		// before it is decremented.
		if (seconds <= 0) {
			StopCountDown() ;
            CharacterPanelLogic.m_pIns.UpdateSummerPackageShow(false);
            PopPackageLogic.m_pIns.CloseSummerPackage();
        } else {
			// The remainder above one second is discarded on reset, so each tick lasts at least
			// one scaled second.
			if ((int)timer >= 1) {
				timer = 0f;
				seconds--;
				string timeStr = string.Format ("00:{0}", seconds.ToString ("D2"));
                // Square-bracket codes color the digits in the NGUI label, and D2 pads them to two
                // places, so 5 shows as 05.
                lastTimeTxt.SetText(string.Format("00:[ed3504]{0}[-]", seconds.ToString("D2")));
			}

        // The package number only counts down while the time is still above zero.
        if (startPackageNumCountDown)
        {
            timer2 += Time.deltaTime * numRatio;
            if (timer2 >= 0.1f)
            {
                packageCounts--;
                timer2 = 0f;
                PopPackageLogic.m_pIns.UpdatePackageNumber(packageCounts.ToString());
            }
        }
    }
  }

    public void SetPackageNumCountDown()
    {
        // Further calls are ignored until StopCountDown clears the flag, so the count restarts
        // from 600 only after a stop.
        if (startPackageNumCountDown)
        {
            return;
        }

        startPackageNumCountDown = true;
        packageCounts = 600;
        timer2 = 0f;
        PopPackageLogic.m_pIns.UpdatePackageNumber("600");
    }
}
