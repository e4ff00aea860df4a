/// <summary>
/// 奖励图标：按奖励类型设置图标，按显示位置限制大小
/// </summary>
public class MailAwardIconTools
{
    public static MailAwardIconTools m_pIns = new MailAwardIconTools();

    //各显示位置（ATTACHICON_TYPE 顺序）的图标最大尺寸
    private static readonly int[] maxSizeArr = { 100, 40, 80, 70, 120, 60, 100 };

    public void SetSprite(ref UISprite _sprite, ChipType _type, ATTACHICON_TYPE _iconType)
    {
        // The icon type's enum value indexes maxSizeArr, so value 2 gives a maximum size of 80.
        SetSprite(ref _sprite, _type, maxSizeArr[(int)_iconType]);
    }

    public void SetSprite(ref UISprite _sprite, ChipType _type, int _maxSize)
    {
        // None sets an empty sprite name instead of loading an icon.
        if (_type == ChipType.None)
        {
            _sprite.spriteName = string.Empty;
            return;
        }
        // The sprite name is the ChipType member's name text, loaded with the given size cap.
        _sprite.SetSpriteDynamicMax(ATLAS_TYPE.NONE, _type.ToString(), _maxSize);
    }

    //多种奖励合成的礼盒
    public void ShowBoxIcon(ref UISprite _sprite, ATTACHICON_TYPE _iconType)
    {
        // Uses the fixed Icon_Box sprite with the same per-position size cap.
        _sprite.SetSpriteDynamicMax(ATLAS_TYPE.NONE, "Icon_Box", maxSizeArr[(int)_iconType]);
    }
}
