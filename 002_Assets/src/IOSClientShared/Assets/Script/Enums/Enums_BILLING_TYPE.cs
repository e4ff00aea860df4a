using UnityEngine.EventSystems;

public enum BILLING_TYPE
{ 
	NONE,
	HIGH_BILLING,
	SMALL_BILLING,
}
