/*
 * Checks that the data loaders return the rows of their files. CSVTools parses the level boss
 * table into typed fields, and the float column must still parse under a culture that writes
 * decimal commas. The item XML singleton fills a per-item list of levels with prices and effects,
 * plus a name entry for each item.
 */
using GameLogicNew.ItemLogic;
using Xunit;

// Each loader family brings back the rows of its data file.
public class LoaderTests
{
	[Fact]
	public void CsvToolsReadsEveryRowBelowTheThreeHeaderLines()
	{
		var bosses = CSVTools.LoadAndAnalyse<LevelBossConfig>("CSV/LevelBossConfig");
		Assert.Equal(2, bosses.Count);
		// bosses[1] is the second of the two rows, so these asserts cover each column kind the
		// parser fills: string, float, bool and enum.
		LevelBossConfig magician = bosses[1];
		Assert.Equal("LevelBoss_Magician", magician.ModelName);
		Assert.Equal("300;300;300", magician.Healths);
		Assert.Equal(7f, magician.CameraMVDistance);
		Assert.True(magician.CanChangeRow);
		Assert.Equal(LEVEL_GOAL_TYPE.DEFEAT_BOSS_NEW, magician.BossDestType);
		Assert.Equal("Fx_BossDie", magician.DieEffect);
		// On a device whose locale writes 3,5 the table's 3.5 still reads as three and a half.
		var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		// The culture is switched inside try and restored in finally, so a failed assertion cannot
		// leave de-DE set for later code on this thread.
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Assert.Equal(3.5f, CSVTools.LoadAndAnalyse<LevelBossConfig>("CSV/LevelBossConfig")[0].Height); }
		finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
	}

	[Fact]
	public void ItemXmlGivesEachItemItsLevelsPricesAndName()
	{
		ItemConfig items = Singleton<ItemConfig>.Instance;
		Assert.Equal(17, items.ItemConfigMap.Count);
		// The inner list is indexed by level; entry 3 is cast to ItemInfoAdvance to reach its
		// effect value and price lists, and entry 5 below has an empty upgrade cost list.
		ItemInfoAdvance magnet3 = (ItemInfoAdvance)items.ItemConfigMap[ItemType.ICPMagnet][3];
		Assert.Equal(10f, magnet3.EffectValue);
		Assert.Equal(CURRENCY_TYPE.GOLD, magnet3.UpgradeCurrency[0].CurrencyType);
		Assert.Equal(3000, (int)magnet3.UpgradeCurrency[0].CurrencyValue);
		Assert.Equal(1000, (int)magnet3.PurchasePrice[0].CurrencyValue);
		Assert.Empty(items.ItemConfigMap[ItemType.ICPMagnet][5].UpgradeCurrency);
		Assert.Equal("火箭推进器", items.ItemWordConfigMap[ItemType.ICPDash].Name);
	}
}
