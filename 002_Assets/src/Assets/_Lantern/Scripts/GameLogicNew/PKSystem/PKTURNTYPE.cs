// PK锦标赛轮次(TurnID 从总轮数递减，0 为夺冠)
public enum PKTURNTYPE
{
    Final = 1,
    Four = 2,
    Eight = 3,
    Sixteen = 4,
}
