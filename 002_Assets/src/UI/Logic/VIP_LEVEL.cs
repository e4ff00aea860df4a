// VIP等级(VipRunningData.CurVipLevel，0 为非VIP)
public enum VIP_LEVEL
{
    VIP2 = 2,
}
