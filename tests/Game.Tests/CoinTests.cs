/*
 * Checks where the player's coins come from and how each source gates itself: the title's chest
 * and reward video, and the shop's video and store purchases. Each test starts a player with
 * StartVeteran, or none for the tutorial case, and moves between scenes with Cmd calls. It then
 * compares PlayerData.Instance with the labels and sprite names the managers show. Cooldowns are
 * read back as seconds from PlayerData, with ranges that allow for the seconds the script spends.
 * Reminders are checked through NativeToolkit.Scheduled, and store results through StoreCatalogue
 * and the printed output.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Coins: the treasure chest, reward videos and the coin shop.</summary>
public class CoinTests : GameTest
{
	[Fact]
	public void TheChestPaysOneToThreeHundredAndRemindsFiveMinutesAfterItUnlocks()
	{
		StartVeteran(50);
		Cmd("wait 1", "call TitleManager GoCoinGacha", "wait 4");
		int got = PlayerData.Instance.Coin - 50;
		// The chest's payout is checked as a range, 100 to 300 inclusive.
		Assert.InRange(got, 100, 300);
		Assert.Equal("+" + got, Find<TreasureManager>().getCoinLabel.text);
		Assert.Equal(PlayerData.Instance.Coin.ToString(), Find<TreasureManager>().coinLabel.text);
		// The next chest is three hours (10800 s) away, less up to 10 s spent in the script; the
		// title timer below then starts at 02:59.
		Assert.InRange(PlayerData.Instance.GetNextTreasureTime(), 10790, 10800);
		NativeToolkit.LocalNotification reminder = Assert.Single(NativeToolkit.Scheduled);
		Assert.Equal("Sausage Fighters", reminder.Title);
		Assert.Equal("Your coin chest is ready!", reminder.Message);
		// The reminder comes five minutes after the chest unlocks, in whole minutes. With 10795 s
		// left that is 10795 / 60 = 179, plus 5, giving 184.
		Assert.Equal(PlayerData.Instance.GetNextTreasureTime() / 60 + 5, reminder.DelayInMinutes);

		Cmd("call TreasureManager GoTitle", "wait 2");
		TitleManager title = Find<TitleManager>();
		Assert.Equal("coin_g_icon_g", title.treasureSprite.spriteName);
		Assert.StartsWith("02:59:", title.treasureTimeLabel.text);
		// The sausage gacha sprite switches to its "n" form only once the player holds at least
		// 300 coins.
		Assert.Equal("sausage_g_icon_" + (PlayerData.Instance.Coin >= 300 ? "n" : "g"), title.sausageGachaSprite.spriteName);
	}

	[Fact]
	public void NoReminderIsScheduledWithRemindersOff()
	{
		// The reminder setting is written before the player is started.
		PlayerPrefs.SetInt("Reminder", 0);
		StartVeteran(0);
		Cmd("call TitleManager GoCoinGacha", "wait 4");
		Assert.Empty(NativeToolkit.Scheduled);
	}

	[Fact]
	public void ARewardVideoPaysAHundredAndStartsAnHourCooldownOnBothScreens()
	{
		StartVeteran(0);
		Cmd("wait 1");
		TitleManager title = Find<TitleManager>();
		Assert.True(title.movieSprite.GetComponent<BoxCollider>().enabled);
		Cmd("call TitleManager PlayMovie");
		Assert.Equal(100, PlayerData.Instance.Coin);
		Assert.Equal("100", title.coinLabel.text);
		Assert.Equal("play_icon_g", title.movieSprite.spriteName);
		// The video cooldown is one hour (3600 s), less up to 10 s for the script.
		Assert.InRange(PlayerData.Instance.GetNextMovieTime(), 3590, 3600);

		Cmd("call TitleManager GoBuyGold", "wait 1");
		BuyGoldManager shop = Find<BuyGoldManager>();
		Assert.Equal("coin01_gray", shop.gold1000.spriteName);
		PlayerData.Instance.ResetTreasureTime();
		Cmd("wait 0.1");
		// Resetting the treasure time brings the shop's video button back to sell_01 within 0.1 s.
		Assert.Equal("sell_01", shop.gold1000.spriteName);
		Cmd("call BuyGoldManager PlayMovie");
		// The shop's video pays the same 100 as the title's, taking the total to 200 and greying
		// the button again.
		Assert.Equal(200, PlayerData.Instance.Coin);
		Assert.Equal("200", shop.coinLabel.text);
		Assert.Equal("coin01_gray", shop.gold1000.spriteName);
	}

	[Fact]
	public void TheShopVideoIsGreyedInTheTutorial()
	{
		// Without StartVeteran the game is still in its tutorial, and the shop greys and disables
		// the video button.
		Host.LoadScene("BuyGold");
		Assert.Equal("coin01_gray", Find<BuyGoldManager>().gold1000.spriteName);
		Assert.False(Find<BuyGoldManager>().gold1000.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void TheShopShowsStorePricesAndOnlyAnApprovedPurchasePays()
	{
		StartVeteran(0);
		Cmd("wait 1", "call TitleManager GoBuyGold", "wait 1");
		BuyGoldManager shop = Find<BuyGoldManager>();
		Assert.False(Input.multiTouchEnabled);
		// Labels show the prices the store catalogue gives, in the order of the shop's items.
		Assert.Equal(new[] { "¥120", "¥600", "¥1,200", "¥2,400", "¥6,000" }, System.Array.ConvertAll(shop.goldLabels, l => l.text));
		Cmd("call BuyGoldManager OnClickItem 2");
		Assert.Equal(0, PlayerData.Instance.Coin);
		// Clicking an item only starts a purchase. Unapproved, it prints "unpaid" and adds no
		// coins.
		Assert.Contains("[store] purchase coin_7000: unpaid", output.ToString());

		// ApproveNextPurchase lets the next purchase succeed, so PurchaseCoins for item 2 pays its
		// 7000 coins.
		StoreCatalogue.ApproveNextPurchase();
		Cmd("call BuyGoldManager PurchaseCoins 2");
		Assert.Equal(7000, PlayerData.Instance.Coin);
		Assert.Equal("7000", shop.coinLabel.text);

		Cmd("call BuyGoldManager BackBtnClick", "wait 1");
		Assert.Equal("Title", Scene);
		// Multi-touch is off while the shop is open and is turned back on once the title is
		// reached.
		Assert.True(Input.multiTouchEnabled);
	}
}
