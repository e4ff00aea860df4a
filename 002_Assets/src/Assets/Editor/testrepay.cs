using UnityEngine;

public class testrepay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	/// <summary>
	/// Logs at error level, so it shows even when only errors are displayed.
	/// </summary>
	public void repay(){
		Debug.LogError ("repay!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
