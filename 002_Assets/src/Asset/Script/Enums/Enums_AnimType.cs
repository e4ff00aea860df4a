/// <summary>
/// Animation choice: Rand picks at random, otherwise Anim1 or Anim2 directly.
/// </summary>
public enum AnimType
{
    Rand, //随机
    Anim1,
    Anim2
}
