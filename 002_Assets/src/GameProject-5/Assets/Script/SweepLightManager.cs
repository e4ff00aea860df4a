/*
 * Plays the SweepLight objects as a hand-driven frame sequence. Every ChangePicTime seconds it
 * hides all frames and shows the next one. The tick after the last frame shows nothing and ends
 * the sweep. The script then waits WaitTime before starting again. With 5 frames at 0.1 s, the
 * sweep takes six ticks and the wait then lasts 1 s.
 */
using UnityEngine;

public class SweepLightManager : MonoBehaviour
{
//序列帧动画 手动控制
    public GameObject[] SweepLight;

    bool isStart;
    public float ChangePicTime = 0.1f;
    private float m_Timer=0;

    public  float WaitTime=1f;
    private float m_HoldOnTimer=0;

    private int picNumber = 0;

    void Start()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }


    void Update()
    {
        if (isStart)
        {
            m_Timer +=Time.deltaTime;

            // The timer resets to 0 rather than subtracting ChangePicTime, so any overshoot is
            // dropped and ticks are at least ChangePicTime apart.
            if (m_Timer >= ChangePicTime)
            {
                m_Timer = 0;
                allSetFalse();
                // Checked after hiding, so the tick that follows the last frame leaves everything
                // hidden and ends the sweep.
                if (picNumber >= SweepLight.Length)
                {
                    isStart = false;
                    picNumber = 0;
                }
                else
                {
                    SweepLight[picNumber].SetActive(true);
                    picNumber++;
                }
            }
        }

        // This is not an else branch, so on the frame a sweep ends the wait timer already starts
        // counting.
        if (!isStart)
        {
            m_HoldOnTimer +=Time.deltaTime;
            if (m_HoldOnTimer >= WaitTime)
            {
                m_HoldOnTimer = 0;
                isStart = true;
            }
        }
    }

    void allSetFalse()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }
}
