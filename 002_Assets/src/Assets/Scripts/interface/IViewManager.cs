using UnityEngine.SocialPlatforms;

public enum MOBILE_TYPE
{
	YD,
	LT,
	DX,

}
