/*
 * Drives a new player from Title through the tutorial battle, the coin chest and a first draw,
 * then checks two parts on their own: the tap and special-attack hints, and the chest's top-up
 * rule. Every test starts from GameTest's reset, so the new-player state needs no setup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A new player's first run: title, tutorial battle, first chest, first draw.</summary>
public class FirstRunTests : GameTest
{
	[Fact]
	public void NewPlayerPlaysTheTutorialOpensTheFirstChestAndDraws()
	{
		Host.LoadScene("Title");
		Cmd("wait 1");
		TitleManager title = Find<TitleManager>();
		Assert.Equal("0", title.coinLabel.text);
		Assert.Equal("ver.1.3.0", title.versionLabel.text);
		Assert.False(title.treasureSprite.GetComponent<BoxCollider>().enabled);
		Assert.Equal("sausage_g_icon_g", title.sausageGachaSprite.spriteName);
		Assert.False(title.movieSprite.GetComponent<BoxCollider>().enabled);
		// Fighter 1 is owned from the start even with no prefs saved.
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(1));

		// For a player still in the tutorial, Play1pClick goes straight to the Tutorial scene, not
		// to the mode window a veteran gets.
		Cmd("call TitleManager Play1pClick", "wait 1");
		Assert.Equal("Tutorial", Scene);
		TutorialManager tm = Find<TutorialManager>();
		Assert.Equal(CommonConst.SAUSAGE_DATA_LIST[0].Name, tm.player1NameLabel.text);
		Assert.Equal(CommonConst.TUTORIAL_LOG.Name, tm.player2NameLabel.text);
		// At most five press commands, each followed by a 1.5 second wait, stopping early on the
		// win, so a battle that never ends fails at the next assert instead of hanging.
		for (int i = 0; i < 5 && tm.gameState != BattleManager.GameState.TUTORIAL_WIN; i++) Cmd("press 1 1.5", "wait 1.5");
		Assert.Equal(BattleManager.GameState.TUTORIAL_WIN, tm.gameState);
		Cmd("wait 8");
		Assert.True(tm.gameTutorialWinObj.transform.Find("CoinGacha").gameObject.activeSelf);
		Assert.Contains("[analytics] Tutorial", output.ToString());

		Cmd("call BattleManager GoTreasureBox", "wait 4");
		TreasureManager chest = Find<TreasureManager>();
		// The chest raises 0 coins to 300, the price of one draw; the last test shows it adds
		// nothing at 350.
		Assert.Equal(300, PlayerData.Instance.Coin);
		Assert.Equal("+300", chest.getCoinLabel.text);
		Assert.True(chest.goGachaBtn.transform.Find("Hand").gameObject.activeSelf);
		Assert.False(chest.goTitleBtn.activeSelf);

		Cmd("call TreasureManager GoGacha", "wait 1");
		GachaManager gacha = Find<GachaManager>();
		Assert.False(gacha.goTitleBtn.activeSelf);
		Assert.True(gacha.playGachaBtn.transform.Find("Hand").gameObject.activeSelf);
		Cmd("call GachaManager PlayGachaClick", "wait 8");
		SausageData drawn = CommonConst.SAUSAGE_DATA_LIST.Single(d => d.Name == gacha.nameLabel.text);
		// The first draw must not be fighter 1, so it is a new kind and newObj shows.
		Assert.NotEqual(1, drawn.No);
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(drawn.No));
		Assert.True(gacha.newObj.activeSelf);
		// 300 minus the 300 draw leaves 0, and IsTutorial reads 0 only after this draw.
		Assert.Equal(0, PlayerData.Instance.Coin);
		Assert.Equal(0, PlayerData.Instance.IsTutorial);

		Cmd("call GachaManager GoTitle", "wait 2");
		Assert.Equal("play_icon_n", Find<TitleManager>().movieSprite.spriteName);
	}

	[Fact]
	public void TheSpecialAttackHintReplacesTheTapHintAtHalfPower()
	{
		GameMain.playMode = PlayMode.TUTORIAL;
		Host.LoadScene("Tutorial");
		TutorialManager tm = Find<TutorialManager>();
		Play.Run(0.2f);
		Assert.True(tm.tutorialObjList[0].activeSelf);
		// Holding the press for a second swaps hint 0 for hint 1; releasing it brings hint 0 back.
		tm.player1InputManager.gameObject.SendMessage("OnPress", true);
		Play.Run(1f);
		Assert.False(tm.tutorialObjList[0].activeSelf);
		Assert.True(tm.tutorialObjList[1].activeSelf);
		tm.player1InputManager.gameObject.SendMessage("OnPress", false);
		Play.Run(0.2f);
		Assert.True(tm.tutorialObjList[0].activeSelf);
		Assert.False(tm.tutorialObjList[1].activeSelf);
	}

	[Fact]
	public void TheTutorialChestOnlyTopsUpPlayersUnderThreeHundred()
	{
		PlayerPrefs.SetInt("Coin", 350);
		Host.LoadScene("CoinTreasure");
		Cmd("wait 4");
		// At 350 the gain is 0, so the balance stays 350 and the label reads +0.
		Assert.Equal(350, PlayerData.Instance.Coin);
		Assert.Equal("+0", Find<TreasureManager>().getCoinLabel.text);
	}
}
