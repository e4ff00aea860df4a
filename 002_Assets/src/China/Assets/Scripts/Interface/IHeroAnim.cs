/// <summary>
/// Returns animation names for appear, joke (with an in-level flag that defaults to false), idle
/// and attack.
/// </summary>
public interface IHeroAnim
{
	string GetAppearAnim();

	string GetJokeAnim(bool _inLevel = false);

	string GetIdleAnim();

	string GetAttackAnim();
}
