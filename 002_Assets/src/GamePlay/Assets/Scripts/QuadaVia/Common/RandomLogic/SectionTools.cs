/*
 * Describes one road section with a default length of 15, unit scale and zeroed turn vectors;
 * GetSectionInfo also puts the left-turn position one section length ahead on z.
 */
using UnityEngine;
public struct SectionInfo
{
	public SectionType m_type;
	public float m_length;
	public Vector3 m_localScale;
	public Vector3 m_leftTurnPos;
	public Vector3 m_turnPoint;
	public Vector3 m_turnMin;
	public Vector3 m_turnMax;
	public SectionInfo(SectionType type) {
		m_type = type;
		// Reads the static length at construction time, so a later change to SectionLength affects
		// only sections made afterwards.
		m_length = SectionTools.SectionLength;
		m_localScale = Vector3.one;
		m_leftTurnPos = Vector3.zero;
		m_turnPoint = Vector3.zero;
		m_turnMin = Vector3.zero;
		m_turnMax = Vector3.zero;
	}
}
public class SectionTools
{
    public static float SectionLength = 15.0f;
	
    public static SectionInfo GetSectionInfo(SectionType _type) {
        return new SectionInfo(_type) {m_leftTurnPos = new Vector3(0,0,SectionLength)};
    }
}
