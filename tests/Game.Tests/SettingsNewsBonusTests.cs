/*
 * Covers Settings, language, master data, news, the login bonus and the debug panel, all reached
 * from Title. Tests seed PlayerPrefs or point Host.WwwFolder at other CSV files before
 * StartVeteran. They then read PlayerPrefs, PlayerData, GameMain statics, the CommonConst lists
 * and the lines Host writes to output. The persistence tests give Host.PrefsFile a temp file and
 * call Restart, so saved values are reread as on a fresh launch; the file is deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Settings and language, master data, news, the login bonus and the debug panel.</summary>
public class SettingsNewsBonusTests : GameTest
{
	static AudioSource PlayingBgm()
	{
		// Returns the first looping AudioSource that is playing across all scene objects, or null
		// if none is.
		return Host.SceneObjects.SelectMany(o => o.GetComponents<AudioSource>()).FirstOrDefault(a => a.loop && a.isPlaying);
	}

	[Fact]
	public void SettingsStoreSoundRemindersAndLanguage()
	{
		StartVeteran(0);
		Cmd("wait 1", "call TitleManager SettingBtnClick", "wait 1");
		SettingManager settings = Find<SettingManager>();
		Assert.Equal("Sound: ON", settings.soundLabel.text);
		Assert.Equal("Language : English", settings.languageLabel.text);

		Cmd("call SettingManager SoundBtnClick");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("Sound: OFF", settings.soundLabel.text);
		// Turning sound off stops the music, and direct PlaySe and PlayBgm calls then record
		// nothing in Host.Sounds.
		Assert.Null(PlayingBgm());
		Host.Sounds.Clear();
		SoundManager.Instance.PlaySe("Hit_01");
		SoundManager.Instance.PlayBgm("Rise");
		Assert.Empty(Host.Sounds);
		Cmd("call SettingManager SoundBtnClick");
		// Turning sound back on resumes Title's track.
		Assert.Equal("Generic - Armies and Kingdoms (adventure)", PlayingBgm().clip.name);

		Cmd("call SettingManager ReminderBtnClick");
		Assert.Equal(0, PlayerPrefs.GetInt("Reminder"));
		Assert.Equal("Reminder: OFF", settings.reminderLabel.text);

		Cmd("call SettingManager ChangeLanguage", "wait 1");
		Assert.Equal(new[] { "English", "日本語" }, settings.languageSelectWindow.GetComponent<LanguageSelectManager>().scrollTran
			.Cast<Transform>().Select(t => t.Find("Label").GetComponent<UILabel>().text));
		Cmd("call LanguageSelectManager SelectLanguage 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		// Row 1 switches to Japanese. This is stored as Language 1 and rewrites the labels already
		// on screen.
		Assert.Equal("Japanese", I2.Loc.LocalizationManager.CurrentLanguage);
		Assert.Equal("サウンド：オン", settings.soundLabel.text);
		Assert.Equal("リマインダー：オフ", settings.reminderLabel.text);
		Assert.Contains("[ad] banner hidden", output.ToString());

		Cmd("call SettingManager ShowCredit");
		Assert.True(settings.creditWindow.activeSelf);
		Cmd("call CreditManager CloseWindow", "call SettingManager TwitterBtnClick", "call SettingManager BackBtnClick", "wait 1");
		// BackBtnClick loaded Title and destroyed this component, and Unity's overloaded
		// comparison treats a destroyed object as null.
		Assert.False(settings != null);
		Assert.Contains("[url] https://twitter.com/examplegame", output.ToString());
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void TheChosenLanguageIsKeptAcrossARestart()
	{
		string file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
		try
		{
			Host.PrefsFile = file;
			StartVeteran(0);
			// Each tuple gives a row to pick, the prefs file for the next Restart, and the
			// expected bonus label and news title. The last tuple picks Japanese but restarts with
			// no file, so the choice is lost and English returns.
			foreach (var (row, prefs, day, news) in new[] { ("0", file, "1 Day", "Login bonus"), ("1", file, "1日目", "ログインボーナス"), ("1", null, "1 Day", "Login bonus") })
			{
				Cmd("wait 1", "call TitleManager SettingBtnClick", "wait 1", "call SettingManager ChangeLanguage", "call LanguageSelectManager SelectLanguage " + row);
				// Restart clears the news list, so the check below only sees what the new Title
				// loaded in that language.
				Restart(prefs);
				StartVeteran(0);
				Cmd("wait 1");
				Assert.Equal(day, Find<LoginBonusWindow>().bonusObjTran[0].Find("Label").GetComponent<UILabel>().text);
				Assert.Contains(CommonConst.NEWS_LIST, n => n.Title == news);
			}
		}
		finally { File.Delete(file); }
	}

	[Theory]
	[InlineData(25, false)]
	[InlineData(26, true)]
	public void TheCreditRollButtonNeedsTheEndingFighter(int owned, bool shown)
	{
		// Owning fighter 26 shows the credit roll button; owning 25 does not.
		StartVeteran(0, owned);
		Cmd("call TitleManager SettingBtnClick", "wait 1");
		Assert.Equal(shown, Find<SettingManager>().creditRollBtn.activeSelf);
	}

	[Fact]
	public void WithoutTheMasterServerTitleLogsTheErrorAndStillWorks()
	{
		// With no www folder the master load fails. An error is logged and isMasterLoad is still
		// set, but no bonus loads and no bonus window opens; the mode window still opens.
		Host.WwwFolder = null;
		StartVeteran(0);
		Cmd("wait 1");
		Assert.Contains("[error] ", output.ToString());
		Assert.True(GameMain.isMasterLoad);
		Assert.Empty(CommonConst.LOGIN_BONUS_LIST);
		Assert.Null(Find<LoginBonusWindow>());
		Cmd("call TitleManager Play1pClick");
		Assert.True(Find<TitleManager>().modeSelectWindow.activeSelf);
	}

	[Fact]
	public void MasterCsvSkipsCommentsAndBlankLinesAndReadsWindowsLineEnds()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-www-" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		try
		{
			// The file has a comment line, a blank line, a header starting with # and CRLF
			// endings, and only its one data row may be read.
			File.WriteAllText(Path.Combine(dir, "LoginBonus.csv"),
				"// periods\r\n\r\n#Id,StartDate,EndDate,Kind1,Value1\r\n9,2020/01/01 00:00:00,2099/12/31 00:00:00,0,50\r\n");
			File.WriteAllText(Path.Combine(dir, "News_en.csv"), "#Day,Title,Message\r\n2026/01/02,Hi,There\r\n");
			Host.WwwFolder = dir;
			ClaimTodaysLoginBonus();
			StartVeteran(0);
			Cmd("wait 1");
			LoginBonusData bonus = Assert.Single(CommonConst.LOGIN_BONUS_LIST);
			Assert.Equal(9, bonus.Id);
			Assert.Equal(new[] { 50 }, bonus.Value);
			Assert.Equal("There", Assert.Single(CommonConst.NEWS_LIST).Message);
		}
		finally { Directory.Delete(dir, true); }
	}

	[Fact]
	public void NewsPopsUpOncePerNewestDateNewestFirst()
	{
		// With today's bonus already claimed, the news opens on its own, newest first, and the
		// message holds a real line break.
		ClaimTodaysLoginBonus();
		StartVeteran(0);
		Cmd("wait 1");
		GameObject news = Find<TitleManager>().newsWindow;
		Assert.True(news.activeSelf);
		UILabel[] titles = news.GetComponentsInChildren<UILabel>().Where(l => l.name == "Title").ToArray();
		Assert.Equal("2026/12/01  Login bonus", titles[0].text);
		Assert.Contains("\n", news.GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text);
		Cmd("call NewsWindowManager CloseBtnClick");
		Assert.False(news.activeSelf);

		// Coming back to Title does not pop the news up again, but NewsBtnClick still opens it.
		Host.LoadScene("Title");
		Cmd("wait 1");
		Assert.False(Find<TitleManager>().newsWindow.activeSelf);
		Cmd("call TitleManager NewsBtnClick");
		Assert.True(Find<TitleManager>().newsWindow.activeSelf);
	}

	[Fact]
	public void ACoinDayIsClaimedOnceAndShownThroughTheChest()
	{
		StartVeteran(0);
		Cmd("wait 1");
		LoginBonusWindow window = Find<LoginBonusWindow>();
		// Day 0 is unclaimed with a 100 coin reward, and the logo is fully visible to three
		// decimals.
		Assert.Equal("〜12/31/2030", window.endDayLabel.text);
		Assert.True(window.bonusObjTran[0].Find("NoGet").gameObject.activeSelf);
		Assert.Equal("100 Coins", window.bonusObjTran[0].Find("RewardText").GetComponent<UILabel>().text);
		Assert.Equal("rank_rare", window.bonusObjTran[3].Find("RewardSprite").GetComponent<UISprite>().spriteName);
		Assert.Equal(1f, Find<TitleManager>().logo.GetComponent<UISprite>().alpha, 3);

		// Claiming goes through CoinTreasure, whose label starts at 0 and counts up to 100.
		Cmd("call LoginBonusWindow GetBtnClick", "wait 0.1");
		Assert.Equal("CoinTreasure", Scene);
		Assert.Equal("0", Find<TreasureManager>().coinLabel.text);
		Cmd("wait 4");
		Assert.Equal(100, PlayerData.Instance.Coin);
		Assert.Equal("100", Find<TreasureManager>().coinLabel.text);
		// The saved value is the claimed day count plus today's date, so the Title that follows
		// opens no window.
		Assert.Equal("1:" + DateTime.Now.ToString("yyyy/MM/dd"), PlayerData.Instance.GetLoginBonus(2));

		Cmd("call TreasureManager GoTitle", "wait 1");
		Assert.Null(Find<LoginBonusWindow>());
	}

	[Fact]
	public void AFighterDayPresentsThatFighterThroughAFreeDraw()
	{
		// One day was claimed on an earlier date, so the second day is next. Its reward is entry
		// 4, fighter 5, given through a free reveal with no coins spent.
		PlayerPrefs.SetString("LoginBonus2", "1:2000/01/01");
		StartVeteran(0);
		Cmd("wait 1");
		LoginBonusWindow window = Find<LoginBonusWindow>();
		Assert.True(window.bonusObjTran[0].Find("Get").gameObject.activeSelf);
		Assert.True(window.bonusObjTran[1].Find("NoGet").gameObject.activeSelf);
		Cmd("call LoginBonusWindow GetBtnClick", "wait 8");
		Assert.Equal(CommonConst.SAUSAGE_DATA_LIST[4].Name, Find<GachaManager>().nameLabel.text);
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(5));
		Assert.Equal(0, PlayerData.Instance.Coin);
	}

	[Fact]
	public void TheSecondRandomKindPrefersAnUnownedFighter()
	{
		PlayerPrefs.SetString("LoginBonus2", "5:2000/01/01");
		// Every epic except fighter 44 is owned, and the draw must land on 44.
		int[] epics = CommonConst.SAUSAGE_DATA_LIST.Where(d => d.Rare == CommonConst.Rare.Epic && d.No != 44).Select(d => d.No).ToArray();
		StartVeteran(0, epics);
		Cmd("wait 1", "call LoginBonusWindow GetBtnClick", "wait 8");
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(44));
	}

	[Fact]
	public void TheWindowStaysShutOnceEveryDayIsClaimed()
	{
		// A count of 7 leaves no day to claim, so the window is never created.
		PlayerPrefs.SetString("LoginBonus2", "7:2000/01/01");
		StartVeteran(0);
		Cmd("wait 1");
		Assert.Null(Find<LoginBonusWindow>());
	}

	[Fact]
	public void TheDebugPanelIsRemovedFromAReleaseBuild()
	{
		// Restart sets DebugBuild to false, and the panel is already gone 0.1 seconds after Title
		// loads.
		StartVeteran(0);
		Cmd("wait 0.1");
		Assert.Null(Find<DebugManager>());
	}

	[Fact]
	public void TheDebugPanelGivesCoinsFightersLevelsAndTheCollaboReward()
	{
		Host.DebugBuild = true;
		StartVeteran(0);
		// Calling TestBgm twice moves to the second track. AddCoin gives 10000 from 0, and five
		// collabo clears give fighter 37. GetAllSausage plus SausageAllLvMax raise every level to
		// its UpdateCount. PrefsAllClear returns the player to 0 coins and the tutorial.
		Cmd("wait 1", "call DebugManager TestBgm", "call DebugManager TestBgm");
		Assert.Equal("Tavern Lively (LOOP)", Find<DebugManager>().bgmNameLabel.text);
		Cmd("call DebugManager AddCoin");
		Assert.Equal(10000, PlayerData.Instance.Coin);
		for (int i = 0; i < 5; i++) Cmd("call DebugManager AddCollaboMissionClearCount");
		Assert.Equal(1, PlayerData.Instance.GetSausageCount(37));
		Cmd("call DebugManager GetAllSausage", "call DebugManager SausageAllLvMax");
		Assert.All(CommonConst.SAUSAGE_DATA_LIST, d => Assert.Equal(d.UpdateCount, PlayerData.Instance.GetSausageLevel(d.No)));
		Cmd("call DebugManager PrefsAllClear");
		Assert.Equal(0, PlayerData.Instance.Coin);
		Assert.Equal(1, PlayerData.Instance.IsTutorial);
	}
}
