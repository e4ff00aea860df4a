/*
 * Moves the object each frame along dir, scaled by 20 per second.
 */
using UnityEngine;

public class Testmove : MonoBehaviour
{
	public Vector3 dir;
	void Start ()
	{
	
	}
	void Update ()
	{
		transform.position += dir * 20 * Time.deltaTime;
	}
}
