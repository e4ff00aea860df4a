// PK赛主题(PKProgressInfo.CurThemeID / PKRunningLogic.ThemeID)：1 比距离(冲线) 2 比金币 3 比水果 4 比数字 5 比击飞怪物
public enum PKThemeType
{
    LENGTH = 1,
    GOLDEN = 2,
    GROPE = 3,
    COUNTTING = 4,
    ANTIGHOST = 5,
}
