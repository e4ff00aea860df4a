using Xunit;

// The chef at the stove (NChefCreate): each chef's skill changes the materials, the time or the quality of the dishes of its food types.
public class CookingChefTests
{
	static CookConfigDataManager Config()
	{
		// The config is initialised before the run data, which reads from it.
		TestSupport.FreshGame();
		Singleton<CookConfigDataManager>.Instance.Init(new CookConfigData());
		Singleton<CookRunDataManager>.Instance.InitConfigInfo(Singleton<CookConfigDataManager>.Instance);
		return Singleton<CookConfigDataManager>.Instance;
	}

	[Fact]
	public void EachChefChangesOnlyTheDishesOfItsFoodTypes()
	{
		CookConfigDataManager config = Config();
		CookBook meatBall = config.CookBookDataMap[CK_MenuType.MeatBall];           // meat, 5 minutes
		CookBook doughnut = config.CookBookDataMap[CK_MenuType.Doughnut];           // sweet, rank A

		// 壮壮: pastry and snacks take 20% fewer materials, whole units only
		NChefCreate zhuangZhuang = new NChefCreate(CK_ChefType.ZhuangZhuang);
		// 10 × 0.8 = 8 and 5 × 0.8 = 4, while 2 stays 2. The unset fourth material comes back 0.
		Assert.Equal(new[] { 8, 4, 2, 0 }, zhuangZhuang.GetFoodMaterialsNum(new CookBook { FoodType = CK_FoodType.Snack, N1 = 10, N2 = 5, N3 = 2 }));
		Assert.Equal(new[] { 10, 5, 2, 0 }, zhuangZhuang.GetFoodMaterialsNum(new CookBook { FoodType = CK_FoodType.Meat, N1 = 10, N2 = 5, N3 = 2 }));

		// 图图爸爸: meat dishes take 20% less time on the plain level-1 pan
		NChefCreate dad = new NChefCreate(CK_ChefType.TuTuDad);
		// 5 minutes × 0.8 = 4 for meat. The sweet doughnut keeps its 5 minutes.
		Assert.Equal(4f, dad.GetMenuTime(meatBall), 3);
		Assert.Equal(5f, dad.GetMenuTime(doughnut), 3);

		// 图图妈妈: sweets never fail; without a chef the least likely outcome of rank A is a failure
		Singleton<CookLocalData>.Instance.FirstCreateFood = false;
		// The cast picks the constructor overload that takes a chef, here with none.
		Assert.Equal(CK_FoodQuality.Faild, new NChefCreate((CookChef)null).GetFinishFood(doughnut).Quality);
		Assert.Equal(CK_FoodQuality.Normal, new NChefCreate(CK_ChefType.TuTuMom).GetFinishFood(doughnut).Quality);
		Assert.Equal(CK_FoodQuality.Faild, new NChefCreate(CK_ChefType.TuTuMom).GetFinishFood(meatBall).Quality);
		Assert.Equal("制作汤羹类型美食不会失败\n制作甜点类型美食不会失败", new NChefCreate(CK_ChefType.TuTuMom).GetEffectStr());

		// the very first dish cooked for real is perfect
		Singleton<CookLocalData>.Instance.FirstCreateFood = true;
		// Passing true cooks for real, so the flag is used up and cleared.
		Assert.Equal(CK_FoodQuality.Perfect, new NChefCreate((CookChef)null).GetFinishFood(meatBall, true).Quality);
		Assert.False(Singleton<CookLocalData>.Instance.FirstCreateFood);
	}
}
