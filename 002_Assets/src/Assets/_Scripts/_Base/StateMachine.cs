/*
 * Declares storage that maps each state S to its triggers T and the Action each trigger fires; the
 * constructor does not create the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 状态机-存在状态和状态间触发的情况 
/// </summary>
public class StateMachine<S, T>
{
	protected IDictionary<S, IDictionary<T, Action>> stateMachine;

	public StateMachine ()
	{
	}
}
