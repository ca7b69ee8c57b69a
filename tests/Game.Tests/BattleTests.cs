/*
 * Drives whole battles through the GameTest helpers. A test either walks from the title through
 * mode and fighter selection with Cmd scripts, or calls StartBattle to set GameMain's modes and
 * fighters and load the Battle scene straight away. Cmd waits, key presses and Play.Run move the
 * game forward, so each assertion reads the BattleManager, its two PlayerInputManagers and their
 * labels at a known point in that script. Results that outlast the battle are checked through
 * PlayerData coins, Host.Scores for reported leaderboards and the printed lines collected in
 * output. Later commands in a test depend on the state earlier ones left, so the order of the Cmd
 * calls matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>1P runs against the computer and 2P versus battles.</summary>
public class BattleTests : GameTest
{
	/// <summary>
	/// Skips the title and select screens. It clears IsTutorial, writes the modes and both fighters
	/// on GameMain before the scene is loaded, waits 3 s and returns the BattleManager it finds.
	/// Fighters are given by their 1-based number and stored as 0-based indices, so No 11 becomes
	/// 10; player 2 defaults to No 2, index 1.
	/// </summary>
	BattleManager StartBattle(PlayMode playMode, GameMode gameMode, int player1No, int player2No = 2)
	{
		PlayerPrefs.SetInt("IsTutorial", 0);
		GameMain.playMode = playMode;
		GameMain.gameMode = gameMode;
		GameMain.player1Sausage = player1No - 1;
		GameMain.player2Sausage = player2No - 1;
		Host.LoadScene("Battle");
		Cmd("wait 3");
		return Find<BattleManager>();
	}

	/// <summary>The computer's own hit can come first and block ours for the shared cooldown, so strike until it falls.</summary>
	void KnockOutTheComputer(BattleManager bm)
	{
		// At most four rounds of "key E", a 1.5 s press by player 1 and a 1 s wait. The loop stops
		// as soon as gameState leaves PLAY, so a round is not repeated after the knockout. If all
		// four fail, the assertions that follow report it.
		for (int i = 0; i < 4 && bm.gameState == BattleManager.GameState.PLAY; i++) Cmd("key E", "press 1 1.5", "wait 1");
	}

	[Fact]
	public void OnePlayerRunWinsCoinsAndGoesOnToTheNextFight()
	{
		// The 500 is the coin base for the reward check further down.
		StartVeteran(500, 11);
		Cmd("wait 1", "call TitleManager Play1pClick");
		Assert.True(Find<TitleManager>().modeSelectWindow.activeSelf);
		Cmd("call ModeSelectWindowManager LegacyModeBtnClick", "wait 1");
		Assert.Equal(GameMode.NORMAL, GameMain.gameMode);
		PlayerSelectManager select = Find<PlayerSelectManager>();
		Assert.False(select.player2SelectView.transform.parent.gameObject.activeSelf);
		// Skip(1) passes over the view's first child. The names left, "0" and "10", are the
		// fighter indices on offer, and "center 1 11" then picks index 10.
		Assert.Equal(new[] { "0", "10" }, select.player1SelectView.transform.Cast<Transform>().Skip(1).Select(t => t.name));
		Cmd("center 1 11");
		Assert.Equal(10, GameMain.player1Sausage);

		Cmd("call PlayerSelectManager BtnStartClick", "wait 3");
		BattleManager bm = Find<BattleManager>();
		Assert.Equal("0 Wins", bm.winCountLabel.text);
		Assert.Equal("CPU", bm.player2KindLabel.text);
		// The computer's fighter is read only after the battle has started, from the index the
		// game placed in player2Sausage.
		SausageData npc = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];
		Assert.True(npc.Rare < CommonConst.Rare.Legendary && npc.ShowType == 1);
		KnockOutTheComputer(bm);
		Cmd("wait 9");
		// No 11's GetCoin skill adds 20 percent of the beaten fighter's coins.
		Assert.Equal(500 + npc.Coin + Mathf.RoundToInt(npc.Coin * 0.2f), PlayerData.Instance.Coin);
		Assert.Equal(1, bm.WinCount);
		Assert.Equal("1 Wins", bm.winCountLabel.text);
		// One win fills a quarter of the gauge. The boss test expects 1 at nine wins, just before
		// the tenth fight, which is a fifth fight and a Legendary boss.
		Assert.Equal(0.25f, bm.bossGauge.fillAmount);
		Assert.Equal(BattleManager.GameState.PLAY, bm.gameState);
	}

	[Fact]
	public void EveryFifthFightIsALegendaryBossAndTheComputerLevelsUpEveryFiveWins()
	{
		BattleManager bm = StartBattle(PlayMode.SINGLE_MODE, GameMode.UPDATE, 1);
		// Eight "key W" commands plus the knockout below give the nine wins asserted after it.
		for (int i = 0; i < 8; i++) Cmd("key W");
		KnockOutTheComputer(bm);
		Cmd("wait 7");
		Assert.Equal(9, bm.WinCount);
		SausageData boss = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];
		Assert.Equal(CommonConst.Rare.Legendary, boss.Rare);
		// Nine wins at one level per five wins make one level-up (9 / 5 = 1). The name label shows
		// NpcLv plus one, so it reads Lv2.
		Assert.Equal(1, bm.NpcLv);
		Assert.EndsWith("Lv2", bm.player2NameLabel.text);
		// The boss's max HP is the level-1 NPC HP times its NpcHpRate, compared to 3 decimal
		// places.
		Assert.Equal(boss.CalcNpcMaxHp(1) * boss.NpcHpRate, bm.player2InputManager.MaxHp, 3);
		Assert.True(bm.bossReadyObj.activeSelf);
		Assert.Equal(1f, bm.bossGauge.fillAmount);
	}

	[Fact]
	public void ALostRunIsContinuedOnceWithAVideoThenEndsInGameOver()
	{
		BattleManager bm = StartBattle(PlayMode.SINGLE_MODE, GameMode.NORMAL, 1);
		Cmd("key W", "key W", "key U", "wait 10");
		Assert.Equal(BattleManager.GameState.RESULT_LOSE, bm.gameState);
		Assert.True(bm.gameLoseObj.transform.Find("RetryBtn").gameObject.activeSelf);
		// The computer's HP is kept so the retry can be shown to refill only player 1.
		float npcHp = bm.player2InputManager.Hp;

		Cmd("call BattleManager Retry", "wait 4");
		Assert.Equal(bm.player1InputManager.MaxHp, bm.player1InputManager.Hp);
		Assert.Equal(npcHp, bm.player2InputManager.Hp);
		Cmd("wait 2", "key U", "wait 10");
		// After the second loss the retry button is hidden and only the skip button remains, so a
		// run is continued once.
		Assert.Equal(BattleManager.GameState.RESULT_LOSE, bm.gameState);
		Assert.False(bm.gameLoseObj.transform.Find("RetryBtn").gameObject.activeSelf);
		Assert.True(bm.gameLoseObj.transform.Find("SkipBtn").gameObject.activeSelf);

		Cmd("call BattleManager ShowGameOver", "wait 4");
		// The two "key W" wins before the first loss are the 2 shown here and the score reported
		// to the leaderboard.
		Assert.Equal("2 Wins", bm.gameOverObj.transform.Find("WinCount").GetComponent<UILabel>().text);
		// Host.Scores holds what Social.ReportScore stored for each board, which is the best score
		// seen.
		Assert.Equal(2, Host.Scores["YOUR_ANDROID_LEADERBOARD_ID_MAXWINS"]);
		// The "_g" ending matches the sausage gacha sprite that CoinTests expects when the player
		// holds fewer than 300 coins.
		Assert.Equal("sausage_g_icon_g", bm.gameOverObj.transform.Find("GoGacha").GetComponent<UISprite>().spriteName);
		Assert.True(bm.gameOverObj.transform.Find("ShareBtn").gameObject.activeSelf);
		Cmd("call BattleManager ShareScore");
		// output collects the lines the game prints, including the share text with the win count.
		Assert.Contains("[share] I won 2 fights in a row!", output.ToString());
	}

	[Fact]
	public void VersusMatchEndsWithAWinnerAndCanBeReplayed()
	{
		StartVeteran(0, 3);
		Cmd("wait 1", "call TitleManager Play2pClick");
		Assert.Equal(PlayMode.BATTLE_MODE, GameMain.playMode);
		// Fighters No 3 and No 1 become indices 2 and 0, as the next two assertions check.
		Cmd("call ModeSelectWindowManager OpenModeBtnClick", "wait 1", "center 1 3", "center 2 1");
		Assert.Equal(2, GameMain.player1Sausage);
		Assert.Equal(0, GameMain.player2Sausage);
		Cmd("call PlayerSelectManager BtnStartClick", "wait 0.5");
		BattleManager bm = Find<BattleManager>();
		Assert.True(bm.tutorial1p.activeSelf && bm.tutorial2p.activeSelf && bm.backBtn.activeSelf);
		Assert.False(bm.bossGaugeObj.activeSelf);
		Assert.EndsWith("Lv1", bm.player1NameLabel.text);
		Assert.EndsWith("Lv1", bm.player2NameLabel.text);
		// Together with the earlier 0.5 s wait, 3 s into the battle the second player's tutorial
		// has been hidden.
		Cmd("wait 2.5");
		Assert.False(bm.tutorial2p.activeSelf);

		Cmd("key U", "press 2 1.5", "wait 5");
		Assert.Equal(BattleManager.GameState.PLAYER_2_WIN, bm.gameState);
		Assert.True(bm.game2pWin.transform.Find("RetryBtn").gameObject.activeSelf);
		Assert.Contains("[analytics] VS Mode {Winner=2}", output.ToString());

		Cmd("call BattleManager BattleModeRetry");
		bm.BattleModeRetry();
		Cmd("wait 7");
		Assert.Equal(BattleManager.GameState.PLAY, bm.gameState);
		Assert.Equal(bm.player1InputManager.MaxHp, bm.player1InputManager.Hp);
		Cmd("call BattleManager BackBtn", "wait 1");
		// BackBtn leaves the battle for the Select scene, not the title.
		Assert.Equal("Select", Scene);
	}

	/// <summary>
	/// Both rows put No 6 on the attacking side and No 7 on the defending side, once as player 1
	/// and once as player 2. The same damage is therefore expected from either side.
	/// </summary>
	[Theory]
	[InlineData(6, 7, 1)]
	[InlineData(7, 6, 2)]
	public void AFullPowerHitAddsTheAttackersSkillAndTakesOffTheDefenders(int player1No, int player2No, int attacker)
	{
		// No 6 deals 20% more with a full-power hit; No 7 takes 20% less from one.
		BattleManager bm = StartBattle(PlayMode.BATTLE_MODE, GameMode.NORMAL, player1No, player2No);
		PlayerInputManager target = attacker == 1 ? bm.player2InputManager : bm.player1InputManager;
		float hp = target.Hp;
		Cmd("press " + attacker + " 1.5", "wait 0.2");
		// The boost is applied to No 6's Attack first and the cut is taken from the boosted
		// figure. For an Attack of 50: 50 + 10 = 60, then 60 - 12 = 48.
		int damage = CommonConst.SAUSAGE_DATA_LIST[5].Attack;
		damage += Mathf.RoundToInt(damage * 0.2f);
		damage -= Mathf.RoundToInt(damage * 0.2f);
		Assert.Equal(hp - damage, target.Hp);
		// A full-power hit spends the attacker's whole gauge.
		Assert.Equal(0f, target.Power);
	}

	[Fact]
	public void AQuickHitDrainsHalfTheSpentChargeFromTheTarget()
	{
		BattleManager bm = StartBattle(PlayMode.BATTLE_MODE, GameMode.NORMAL, 1, 2);
		// OnPress is sent straight to player 2's object so it charges without a Cmd press. After 2
		// s of Play.Run its gauge is expected at MaxPower.
		bm.player2InputManager.gameObject.SendMessage("OnPress", true);
		Play.Run(2f);
		Assert.Equal(bm.player2InputManager.MaxPower, bm.player2InputManager.Power);
		Cmd("press 1 0.3");
		Assert.Equal(BattleManager.GameState.PLAY, bm.gameState);
		// The target loses half the attacker's spent charge, rounded up, from a full 100. A
		// PrevPower of 25 drains ceil(12.5) = 13, leaving 87.
		Assert.Equal(100f - Mathf.CeilToInt(bm.player1InputManager.PrevPower / 2f), bm.player2InputManager.Power);
	}

	[Fact]
	public void AHitBlocksTheNextOneForASecondWithBothFightersOnTheField()
	{
		BattleManager bm = StartBattle(PlayMode.BATTLE_MODE, GameMode.NORMAL, 1, 2);
		float hp = bm.player2InputManager.Hp;
		Cmd("press 1 0.3");
		float afterFirst = bm.player2InputManager.Hp;
		Assert.True(afterFirst < hp);
		// A second hit 0.3 s after the first leaves HP unchanged. Only after a further 1 s does a
		// hit land again.
		Cmd("wait 0.3", "press 1 0.3");
		Assert.Equal(afterFirst, bm.player2InputManager.Hp);
		Cmd("wait 1", "press 1 0.3");
		Assert.True(bm.player2InputManager.Hp < afterFirst);
	}

	[Fact]
	public void TheLowHpChargeSkillSpeedsUpTheGaugeByItsPercent()
	{
		// No 4 charges 50% faster at 30% HP or less.
		BattleManager bm = StartBattle(PlayMode.BATTLE_MODE, GameMode.NORMAL, 4, 2);
		PlayerInputManager player = bm.player1InputManager;
		// Taking 80 percent of max HP leaves 20 percent, under the skill's 30 percent line; with
		// 100 max HP, Damage(80) leaves 20.
		player.Damage(Mathf.RoundToInt(player.MaxHp * 0.8f));
		player.gameObject.SendMessage("OnPress", true);
		Play.Run(0.2f);
		float power = player.Power;
		Play.Run(0.3f);
		// Power is sampled after 0.2 s of charging, and the gain over the next 0.3 s is compared
		// with the base speed times 1.5, to one decimal place.
		Assert.Equal(player.PowerChargeSpeed * 0.3f * Time.timeScale * 1.5f, player.Power - power, 1);
	}

	[Fact]
	public void AFallenFighterOnTheCollaboRigLosesWithoutAFault()
	{
		// No 37 is player 2 here. It loses the first fight and wins the rematch, and neither
		// outcome may print an exception.
		BattleManager bm = StartBattle(PlayMode.BATTLE_MODE, GameMode.NORMAL, 1, 37);
		Cmd("key E", "press 1 1.5", "wait 5");
		Assert.Equal(BattleManager.GameState.PLAYER_1_WIN, bm.gameState);
		Cmd("call BattleManager BattleModeRetry", "wait 7", "key U", "press 2 1.5", "wait 5");
		Assert.Equal(BattleManager.GameState.PLAYER_2_WIN, bm.gameState);
		Assert.DoesNotContain("Exception", output.ToString());

		// Player 1 on the rig falls: the rig plays its knockout.
		bm = StartBattle(PlayMode.BATTLE_MODE, GameMode.NORMAL, 37, 1);
		Cmd("key U", "press 2 1.5", "wait 0.5");
		Assert.Equal(BattleManager.GameState.PLAYER_2_WIN, bm.gameState);
		// Four parent steps up from the fighter's Sausage reach the object holding the rig's
		// Animator. Its LastTrigger is expected to be the knockout trigger.
		Animator rig = bm.player1InputManager.Sausage.transform.parent.parent.parent.parent.GetComponent<Animator>();
		Assert.Equal("ko", rig.LastTrigger);
	}
}
