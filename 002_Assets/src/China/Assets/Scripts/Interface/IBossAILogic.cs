/*
 * Boss AI hooks covering info init, starting and finishing tutorial hunting, hero-turn and attack
 * messages, an update call, taking damage and dropping rewards by REWARD_TYPE.
 */
using UnityEngine;

public interface IBossAILogic 
{
	void LogicInfoInit ();
	
	void StartTutorialHunting();
	
	void FnishTutorialHunting();
	
	void HeroTurningMsg(ROLE_ACTION inTurnAction);
	
	void ProcessBeAttackMsg(int inDamage);
	
	void CallUpdate();

	void BeAttack( int inDamage );

	void DropRewards( REWARD_TYPE type );
}
