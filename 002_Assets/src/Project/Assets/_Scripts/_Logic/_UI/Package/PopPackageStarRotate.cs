/*
 * Turns the object 0.8 degrees about its local z axis every frame, so the speed follows the frame
 * rate.
 */
using UnityEngine;

public class PopPackageStarRotate : MonoBehaviour
{
	static float starRotSpeed = 0.8f;

	void Update ()
	{
		Vector3 dir = new Vector3 (0, 0, 1);
		Vector3 oldAngle = transform.localEulerAngles;
		transform.localEulerAngles = oldAngle + starRotSpeed * dir;
	}
}
