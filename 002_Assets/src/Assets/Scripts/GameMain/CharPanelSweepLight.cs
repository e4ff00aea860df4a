/*
 * Plays a sweep-light animation in a loop: after WaitTime with everything hidden, it shows each
 * SweepLight object in turn for ChangePicTime, then hides them all and waits again. For example,
 * with three objects and a 0.1 step, objects 0, 1 and 2 appear at 0.1, 0.2 and 0.3 seconds, and at
 * 0.4 all are hidden and the wait restarts.
 */
using UnityEngine;

public class CharPanelSweepLight : MonoBehaviour 
{
	public GameObject[] SweepLight;
	bool isStart;
	float m_Timer;
	float m_HoldOnTimer;
	public float ChangePicTime = 0.1f;
	public float WaitTime = 1.0f;
	private int picNumber;
	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < SweepLight.Length; i ++ )
		{
			SweepLight[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( isStart == true )
		{
			m_Timer += Time.deltaTime;
			if (m_Timer >= ChangePicTime )
			{
				m_Timer = 0;
				allSetFalse();
				// Once past the last object, one more step is spent with everything hidden before
				// the cycle stops and the index resets.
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
		// This also runs in the same frame the sweep stops, so the wait begins counting at once.
		if (isStart == false) 
		{
			    m_HoldOnTimer += Time.deltaTime;
				if (m_HoldOnTimer >= WaitTime)
				{
					m_HoldOnTimer = 0;
					isStart = true;
				}
		}
	}
    

	private void allSetFalse()
	{
		for ( int i= 0; i < SweepLight.Length; i ++)
		{
			SweepLight[i].SetActive(false);
		}
	}
}
