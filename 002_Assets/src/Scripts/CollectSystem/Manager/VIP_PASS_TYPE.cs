// VIP档位：1 黄金 2 白金 (3 钻石)
public enum VIP_PASS_TYPE
{
    VPT_FIRST = 1,
    VPT_SECOND = 2,
}
