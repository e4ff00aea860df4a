/*
 * Exposes a start scene's two Animations and its plane parent object, plus Init, Reset and
 * CreateStartCoins, whose NPC flag defaults to false.
 */
using UnityEngine;

public interface ISceneStart
{
	Animation PaperPlaneAnim
	{
		get;
	}

	Animation PaperStartAnim
	{
		get;
	}

	GameObject PlaneParentObj
	{
		get;
	}

	void Init();

	void CreateStartCoins(bool _isNPC = false);

	void Reset();
}
