public enum CK_ChefType
{
    /// <summary>
    /// None is 0 and, unlike the chefs, has no EnumDesc.
    /// </summary>
    None = 0,
    [EnumDesc("图图")]TuTu = 1,     //图图
    [EnumDesc("图图爸爸")]TuTuDad = 2,    //图图爸爸
    [EnumDesc("图图妈妈")]TuTuMom = 3,    //图图妈妈
    [EnumDesc("壮壮")]ZhuangZhuang = 4,    //壮壮
    [EnumDesc("刷子")]ShuaZi = 5,      //刷子
    [EnumDesc("小美")]XiaoMei = 6        //小美
}
