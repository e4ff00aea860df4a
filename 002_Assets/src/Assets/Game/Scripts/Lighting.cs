using UnityEngine;

public class Lighting : MonoBehaviour {

	float m_Timer = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer += Time.deltaTime;
		// Destroyed on the first frame after more than one second has accumulated.
		if(m_Timer > 1f)
		{
			Destroy(gameObject);
		}
	}
}
