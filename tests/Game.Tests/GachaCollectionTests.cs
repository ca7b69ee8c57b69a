/*
 * Exercises the Gacha and Collection scenes for a player past the tutorial. Each test seeds
 * PlayerPrefs, and sometimes a GameMain static, before StartVeteran loads Title, then reads coins,
 * counts and levels back through PlayerData.Instance and screen text through the managers' labels.
 * List indexes are fighter numbers minus one: selecting entry 22 reveals list item 22 and raises
 * the count of fighter 23.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Gacha draws, the collection with level-ups and legendary unlocks, and the ending.</summary>
public class GachaCollectionTests : GameTest
{
	[Fact]
	public void APaidDrawShowsTheFighterAndTakesThreeHundredAtTheReveal()
	{
		StartVeteran(1000);
		Cmd("wait 1", "call TitleManager GoSausageGacha", "wait 1");
		GachaManager gacha = Find<GachaManager>();
		Assert.True(gacha.playGachaBtn.activeSelf);
		// The label drops to 700 at the click, while the stored coins stay at 1000 until the
		// reveal has finished.
		Cmd("call GachaManager PlayGachaClick");
		Assert.Equal("700", gacha.coinLabel.text);
		Assert.Equal(1000, PlayerData.Instance.Coin);
		Cmd("wait 0.2", "call GachaManager SkipClick", "wait 3");
		Assert.Equal(700, PlayerData.Instance.Coin);
		SausageData drawn = CommonConst.SAUSAGE_DATA_LIST.Single(d => d.Name == gacha.nameLabel.text);
		Assert.Equal(drawn.MaxHp.ToString(), gacha.lifeLabel.text);
		// Rare values start at one, hence the minus one when indexing RARE_NAME.
		Assert.Equal(CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[(int)drawn.Rare - 1]), gacha.rareLabel.text);
		Assert.Equal(CommonFunc.GetSkillText(drawn, 0), gacha.skillLabel.text);
		// Drawing fighter 1 gives 2 because a copy of it is owned from the start.
		Assert.Equal(drawn.No == 1 ? 2 : 1, PlayerData.Instance.GetSausageCount(drawn.No));
		// Dispose also resets timeScale, so a failure here cannot carry a changed scale into the
		// next test.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("[analytics] Get Sausage {No=" + drawn.No + "}", output.ToString());
		Cmd("call GachaManager ShareSausage", "wait 1");
		Assert.Contains("[share] I got " + drawn.Name + "!", output.ToString());
	}

	/// <summary>
	/// Rates depend on how many kinds of common are owned, not on copies: one kind at 1 or at 50
	/// copies gives the same row, and each row adds up to 100.
	/// </summary>
	[Theory]
	[InlineData(0, 1, "Common85% Rare10% Epic5%")]
	[InlineData(1, 1, "Common84.2% Rare10.5% Epic5.3%")]
	[InlineData(1, 50, "Common84.2% Rare10.5% Epic5.3%")]
	[InlineData(15, 2, "Common73% Rare17.5% Epic9.5%")]
	public void RatesRiseWithTheKindsOfCommonsOwned(int kinds, int copies, string rates)
	{
		// Clears the copy of fighter 1 owned from the start, so only the commons set below count
		// as kinds.
		PlayerPrefs.SetInt("Susage1", 0);
		foreach (SausageData common in CommonConst.SAUSAGE_DATA_LIST.Where(d => d.Rare == CommonConst.Rare.Common).Take(kinds))
			PlayerPrefs.SetInt("Susage" + common.No, copies);
		StartVeteran(0);
		Host.LoadScene("Gacha");
		Cmd("wait 1");
		Assert.Equal(rates, Find<GachaManager>().rateLabel.text);
		// With 0 coins the draw button stays hidden.
		Assert.False(Find<GachaManager>().playGachaBtn.activeSelf);
	}

	[Theory]
	[InlineData(0, "+0.5%", "+0.3%")]
	[InlineData(1, "", "")]
	public void DrawingACommonShowsWhatTheRatesGained(int copiesBefore, string rare, string epic)
	{
		// Presetting sausageGachaGetNo makes Gacha reveal entry 1 without a click. A first copy of
		// fighter 2 shows gains of +0.5% and +0.3%, the same size as the step from no kinds to one
		// kind in the rates test (10 to 10.5, 5 to 5.3). A repeat copy shows nothing.
		PlayerPrefs.SetInt("Susage2", copiesBefore);
		GameMain.sausageGachaGetNo = 1;
		StartVeteran(0);
		Host.LoadScene("Gacha");
		Cmd("wait 8");
		GachaManager gacha = Find<GachaManager>();
		Assert.Equal(rare, gacha.updateRateObj.transform.Find("UpRateRare").GetComponent<UILabel>().text);
		Assert.Equal(epic, gacha.updateRateObj.transform.Find("UpRateEpic").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheCollectionListsFightersAndLevelsOneUpAtADoublingPrice()
	{
		PlayerPrefs.SetInt("SusageLevel1", 1);
		// The two x1 counts below come from fighter 1 and fighter 11.
		StartVeteran(450, 11);
		Cmd("call TitleManager CollectionClick", "wait 1");
		CollectionManager collection = Find<CollectionManager>();
		Assert.Equal("x1", collection.commonCountLabel.text);
		Assert.Equal("x1", collection.rareCountLabel.text);
		Assert.Equal(CommonConst.SAUSAGE_DATA_LIST.Count(d => d.ShowType == 1),
			collection.collectionTran.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Equal("lock", collection.collectionTran.Find("1/Rock").GetComponent<UISprite>().spriteName);
		Assert.False(collection.collectionTran.Find("0/Rock").gameObject.activeSelf);
		Transform rock = collection.collectionTran.Find("22/Rock");
		// Entry 22 lists its unlock counts; the common count is red while it is unmet.
		Assert.Equal("[FF6666]3", rock.Find("Common/CountLabel").GetComponent<UILabel>().text);
		Assert.Equal("1", rock.Find("Rare/CountLabel").GetComponent<UILabel>().text);

		Cmd("call CollectionManager SelectSausage 0", "wait 1");
		DetailWindowManager detail = collection.detailWindowManager;
		// The name shows the level to be reached, Lv2 for saved level 1, at a price of 200.
		Assert.Equal(CommonConst.SAUSAGE_DATA_LIST[0].Name + "  [FF3333]Lv2", detail.nameLabel.text);
		Assert.Equal("Level Up\n200 Coins", detail.updateLabel.text);
		Assert.Equal(CommonFunc.CalcUpdateValue(1, 1, StatusKind.HP).ToString(), detail.lifeLabel.text);
		Cmd("call DetailWindowManager UpdateSausageClick", "wait 1");
		// 450 - 200 = 250. The next price doubles to 400, which is above 250, so the button's
		// collider is off.
		Assert.Equal(250, PlayerData.Instance.Coin);
		Assert.Equal(2, PlayerData.Instance.GetSausageLevel(1));
		Assert.Equal("Level Up\n400 Coins", detail.updateLabel.text);
		Assert.False(detail.updateBtn.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void WithoutTheCoinsNeitherTheDrawNorTheLevelUpCanBeTapped()
	{
		PlayerPrefs.SetInt("SusageLevel1", 1);
		StartVeteran(199);
		int fighters = CommonConst.SAUSAGE_DATA_LIST.Sum(d => PlayerData.Instance.GetSausageCount(d.No));
		Host.LoadScene("Gacha");
		// Uses Play.Command rather than Cmd, because Cmd fails on the "error:" lines this test
		// expects.
		Play.Command("call GachaManager PlayGachaClick");
		Play.Run(8);
		Assert.Contains("error: button UI Root/Panel/PlayGachaBtn (GachaManager.PlayGachaClick) is not shown", output.ToString());
		Host.LoadScene("Collection");
		Play.Command("call CollectionManager SelectSausage 0");
		Play.Command("call DetailWindowManager UpdateSausageClick");
		Assert.Contains("error: button UI Root/FrontRoot/DetailWindow/UpdateBtn (DetailWindowManager.UpdateSausageClick) is not shown", output.ToString());
		Assert.DoesNotContain("exception:", output.ToString());
		// 199 is below both the 200 level-up and the 300 draw, so coins, level and fighter total
		// must be unchanged.
		Assert.Equal(199, PlayerData.Instance.Coin);
		Assert.Equal(1, PlayerData.Instance.GetSausageLevel(1));
		Assert.Equal(fighters, CommonConst.SAUSAGE_DATA_LIST.Sum(d => PlayerData.Instance.GetSausageCount(d.No)));
	}

	[Fact]
	public void AtTheHighestLevelTheButtonAndGainsHideAndTheListModelChanges()
	{
		PlayerPrefs.SetInt("SusageLevel1", 2);
		// 400 coins pays exactly the 400 price for saved level 2 seen above. Level 3 is the top,
		// so the button and the HP gain hide.
		StartVeteran(400);
		Host.LoadScene("Collection");
		Cmd("call CollectionManager SelectSausage 0", "call DetailWindowManager UpdateSausageClick", "wait 1");
		DetailWindowManager detail = Find<CollectionManager>().detailWindowManager;
		Assert.Equal(3, PlayerData.Instance.GetSausageLevel(1));
		Assert.False(detail.updateBtn.activeSelf);
		Assert.False(detail.addLifeLable.gameObject.activeSelf);
		SausageSetting listModel = detail.listScrollViewTran.Find("0/Sausage/PlayerSausage/Sausage").GetComponent<SausageSetting>();
		Assert.True(listModel.particle[0].activeSelf);
	}

	[Fact]
	public void ALegendaryWhoseCountsAreMetIsUnlockedByAFreeDraw()
	{
		// With fighters 2, 3 and 11 added to the fighter 1 owned from the start, entry 22's counts
		// are met and its GetBtn shows. Entry 23 is not unlocked, so selecting it stays in
		// Collection.
		StartVeteran(100, 2, 3, 11);
		Host.LoadScene("Collection");
		Transform list = Find<CollectionManager>().collectionTran;
		Assert.True(list.Find("22/GetBtn").gameObject.activeSelf);
		Cmd("call CollectionManager SelectSausage 23", "wait 1");
		Assert.Equal("Collection", Scene);
		// The unlock is a free reveal: fighter 23 is counted and the coins stay at 100.
		Cmd("call CollectionManager SelectSausage 22", "wait 8");
		Assert.Equal("Gacha", Scene);
		Assert.Equal(CommonConst.SAUSAGE_DATA_LIST[22].Name, Find<GachaManager>().nameLabel.text);
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(23));
		Assert.Equal(100, PlayerData.Instance.Coin);
	}

	[Fact]
	public void DrawingTheEndingFighterPlaysTheEndingAndCrownsTheTitle()
	{
		// Entry 25 is fighter 26, the fighter the credit roll button needs. The bonus is claimed
		// so that Title reaches the crown.
		GameMain.sausageGachaGetNo = 25;
		ClaimTodaysLoginBonus();
		StartVeteran(0);
		Host.LoadScene("Gacha");
		Cmd("wait 10");
		GachaManager gacha = Find<GachaManager>();
		Assert.True(gacha.sausageAllObj.activeSelf);
		Assert.All(gacha.legendaryList, o => Assert.True(o.activeSelf));
		Assert.Contains("[analytics] Ending", output.ToString());
		// The ending returns to Title within the 65 second wait, and once the crown shows
		// GameMain.isClear is false again.
		Cmd("wait 65");
		Assert.Equal("Title", Scene);
		Assert.True(CommonFunc.IsGameClear());
		Cmd("wait 3");
		Assert.True(Find<TitleManager>().crown.activeSelf);
		Assert.False(GameMain.isClear);
	}

	[Fact]
	public void TheCreditRollReplaysTheEndingWithoutAFighterOrCoins()
	{
		StartVeteran(500, 26);
		// Replays the ending from Settings; coins and fighter 26 stay as they were, and
		// isCreditRoll is cleared afterwards.
		Cmd("call TitleManager SettingBtnClick", "wait 1", "call SettingManager ShowCreditRoll", "wait 80");
		Assert.Equal("Title", Scene);
		Assert.Equal(500, PlayerData.Instance.Coin);
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(26));
		Assert.False(GameMain.isCreditRoll);
	}
}
