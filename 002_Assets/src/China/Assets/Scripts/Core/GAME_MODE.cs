/*
 * GAME_MODE numbers the modes from NONE = 0, while GAME_MODE_TYPE gives each mode its own
 * power-of-two bit.
 */
using System;

public enum GAME_MODE
{
	NONE,
	RANK_MODE,
	PK_MODE,
	QINZI_MODE,
	LEVEL_MODE,
	ENDLESS_MODE,
	TutorialMode
}
/// <summary>
/// The names overlap GAME_MODE but the values differ; RANK_MODE is 1 there and 2 here, so a cast
/// between the two enums changes the meaning.
/// </summary>
[Flags]
public enum GAME_MODE_TYPE
{
	QUESTION_MODE = 1,
	RANK_MODE = 2,
	ENDLESS_MODE = 4,
	PK_MODE = 8,
	LEVEL_MODE = 16,
	QINZI_MODE = 32
}
