/*
 * Keeps this object's z 45 units past the player's z each frame, leaving x and y unchanged.
 */
using UnityEngine;

public class VistaController : MonoBehaviour {
	GameObject m_Player;
	
	void Awake ()
	{
		// Looked up once; if no tagged player exists yet, Update never moves this object.
		m_Player = GameObject.FindWithTag(CommonStr.Instance.PlayerStr);
	}

	void Update () 
	{
		if(m_Player != null)
		{
			Vector3 vNewPos = gameObject.transform.position;
			vNewPos.z = m_Player.transform.position.z+45;
			gameObject.transform.position = vNewPos;
		}
	}
}
