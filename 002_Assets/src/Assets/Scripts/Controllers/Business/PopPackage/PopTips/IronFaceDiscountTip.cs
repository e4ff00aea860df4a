/*
 * Component exposing two parameterless handler methods, Invoke_BuyDisIronMan and
 * Invoke_CloseDiscountIconFacePackage.
 */
using UnityEngine;

public class IronFaceDiscountTip : MonoBehaviour {	

    public void Invoke_BuyDisIronMan()
	{
	}

    public void Invoke_CloseDiscountIconFacePackage()
	{
	}
	
}
