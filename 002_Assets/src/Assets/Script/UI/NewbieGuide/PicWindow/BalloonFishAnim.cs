/*
 * Plays a tap reaction across two Animation components. A tap plays HetunAnim1 on the first
 * component and freezes HetunAnim3 on the second. Update plays HetunAnim2 once airLeakTime has
 * passed with no further tap. After the first component stops playing, the frozen animation
 * resumes at normal speed.
 */
using UnityEngine;

public class BalloonFishAnim : MonoBehaviour {

    [SerializeField]
    private Animation balloonfishAnim;
    [SerializeField]
    private Animation balloonfishAnim2;

    /// <summary>
    /// 漏气持续时间
    /// </summary>
    private static float airLeakTime = 1.0f;
    /// <summary>
    /// 是不是已经在漏气中
    /// </summary>
    private bool haveAirBlowing = false;

    /// <summary>
    /// 漏气停止倒计时
    /// </summary>
    private float timer = 0.0f;

    /// <summary>
    /// 漏气
    /// </summary>
	public void Invoke_ClickBalloonfish()
    {
        if (haveAirBlowing)
        {
            // A tap during the leak restarts the one-second countdown, so repeated taps keep
            // extending it.
            timer = 0.0f;
        }
        else
        {
            balloonfishAnim2["HetunAnim3"].speed = 0.0f;
            haveAirBlowing = true;
        }
        balloonfishAnim.Stop();
        balloonfishAnim.Play("HetunAnim1");
    }

    void Update()
    {
        if (haveAirBlowing)
        {
            timer += Time.deltaTime;
            if (timer >= airLeakTime)
            {
                //漏气结束
                balloonfishAnim.Play("HetunAnim2");
                haveAirBlowing = false;
                timer = 0.0f;
            }
        }
        else
        {
            if (!balloonfishAnim.isPlaying && balloonfishAnim2["HetunAnim3"].speed == 0.0f)
            {
                balloonfishAnim2["HetunAnim3"].speed = 1.0f;
            }
        }
    }
}
