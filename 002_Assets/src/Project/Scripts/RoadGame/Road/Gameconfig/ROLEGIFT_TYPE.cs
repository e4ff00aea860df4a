/*
 * Ten role gift kinds numbered 1 to 10; the leading zeros do not change any value.
 */
using Object = System.Object;

public enum ROLEGIFT_TYPE
{
    GOD_GIFT = 01,
    GODNESS_GIFT = 02,
    IRONFACE_GIFT = 03,
    LOVE_GIFT = 04,
    VIP_GIFT = 05,
    GEMBUY_GIFT = 06,
    PLAYBOY_GIFT = 07,
    CLOWN_GIFT = 08,
    MARS_GIFT = 09,
    MAGIC_GIFT = 10,
}
