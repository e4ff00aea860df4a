/*
 * Turns two gears in opposite directions by 120 degrees per StartRotate call, at 360 degrees per
 * second, reachable through the last-awakened static instance.
 */
using UnityEngine;

public class UI_RotateGear : MonoBehaviour {

	public GameObject	m_GearSmall;
	public GameObject	m_GearLarge;
	static public UI_RotateGear		m_pIns = null;
	float				m_angle = 0;
	bool				m_bStart = false;
	float				m_angleTarget = 0;
	

	void Awake()
	{
		m_pIns = this;
	}
	public void StartRotate()
	{
		// Target counts from the current angle, so a call mid-turn extends the turn.
		m_angleTarget = m_angle+120;
		m_bStart = true;
	}
	void Update () 
	{
		if(!m_bStart)
		{
			return;
		}
	
		m_angle += Time.deltaTime*360;
		// Clamps so the turn ends exactly on the target; at 60 fps that is 6 degrees per frame, 20
		// frames.
		if(m_angle>m_angleTarget)
		{
			m_angle = m_angleTarget;
			m_bStart = false;
		}
		m_GearLarge.transform.localRotation = Quaternion.AngleAxis(-m_angle,Vector3.forward);
		m_GearSmall.transform.localRotation = Quaternion.AngleAxis(m_angle,Vector3.forward);
	}
}
