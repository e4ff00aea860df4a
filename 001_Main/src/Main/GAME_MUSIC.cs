// 背景音乐序号（MusicController.PlayMusicByIndex 的参数，从 1 开始）
public enum GAME_MUSIC
{
	SNOWLANDMUSIC = 7,		// 抽奖（与亲子抽奖同一首）
}
