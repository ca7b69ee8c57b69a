/*
 * Checks game rules directly, mostly without loading scenes: stat growth per level, how NORMAL and
 * UPDATE modes choose a level, time formatting, CSV parsing by header, and saved progress that
 * survives Host.Reset through a prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: stat growth, skill values, time strings, CSV rows, saved progress.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void StatsGrowTenPercentOfTheBasePerLevel()
	{
		SausageData data = CommonConst.SAUSAGE_DATA_LIST[0];
		Assert.Equal(data.MaxHp, CommonFunc.CalcUpdateValue(1, 0, StatusKind.HP));
		// Each level adds 10% of the base, rounded. For example, a base attack of 20 at level 3
		// gives RoundToInt(26) = 26.
		Assert.Equal(Mathf.RoundToInt(data.Attack * 1.3f), CommonFunc.CalcUpdateValue(1, 3, StatusKind.ATTACK));
		Assert.Equal(Mathf.RoundToInt(data.PowerChargeSpeed * 1.1f), CommonFunc.CalcUpdateValue(1, 1, StatusKind.CHARGE_SPEED));
	}

	[Fact]
	public void StatsAndSkillsFollowTheSavedLevelOnlyInTheLevelUpMode()
	{
		PlayerPrefs.SetInt("SusageLevel1", 2);
		SausageData data = CommonConst.SAUSAGE_DATA_LIST[0];
		// In NORMAL the saved level 2 is ignored: stats stay at base, and only an explicitly
		// passed level, 3 here, adds SKILL_UP_VALUE steps.
		GameMain.gameMode = GameMode.NORMAL;
		Assert.Equal(data.MaxHp, data.CalcMaxHp);
		Assert.Equal(data.SkillValue, data.CalcSkillValue(true));
		Assert.Equal(data.SkillValue + 3 * SausageData.SKILL_UP_VALUE, data.CalcSkillValue(false, 3));
		Assert.Equal(data.MaxHp, data.CalcNpcMaxHp(3));
		// In UPDATE the saved level 2 drives max HP and CalcSkillValue(true), while the NPC
		// methods use the level passed in.
		GameMain.gameMode = GameMode.UPDATE;
		Assert.Equal(CommonFunc.CalcUpdateValue(1, 2, StatusKind.HP), data.CalcMaxHp);
		Assert.Equal(data.SkillValue + 2 * SausageData.SKILL_UP_VALUE, data.CalcSkillValue(true));
		Assert.Equal(CommonFunc.CalcUpdateValue(1, 3, StatusKind.ATTACK), data.CalcNpcAttack(3));
	}

	[Fact]
	public void TimeStringIsHoursMinutesSeconds()
	{
		Assert.Equal("03:00:00", CommonFunc.GetTimeString(10800));
		Assert.Equal("00:01:05", CommonFunc.GetTimeString(65));
	}

	[Fact]
	public void CsvRowsAreReadByHeaderName()
	{
		LoginBonusData bonus = new LoginBonusData();
		// The headers are in a different order from the fields (EndDate before StartDate), so
		// every value has to be found by header name. Kind codes 0 and 3 map to COIN and
		// SAUSAGE_RARE_RANDOM_2.
		bonus.setData(new[] { "Id", "EndDate", "StartDate", "Kind1", "Value1", "Kind2", "Value2" },
			new[] { "3", "2027/01/31 23:59:59", "2027/01/01 00:00:00", "0", "150", "3", "2" });
		Assert.Equal(3, bonus.Id);
		Assert.Equal(new System.DateTime(2027, 1, 1), bonus.StartDate);
		Assert.Equal(31, bonus.EndDate.Day);
		Assert.Equal(new[] { LoginBonusType.COIN, LoginBonusType.SAUSAGE_RARE_RANDOM_2 }, bonus.Kind);
		Assert.Equal(new[] { 150, 2 }, bonus.Value);
		Assert.Equal(2, bonus.GetMaxShowCount());

		NewsData news = new NewsData();
		news.setData(new[] { "Day", "Title", "Message" }, new[] { "2026/12/01", "Hello", "a\\nb" });
		Assert.Equal("2026/12/01", news.Day);
		Assert.Equal("Hello", news.Title);
		// setData keeps the backslash and the n as two characters.
		Assert.Equal("a\\nb", news.Message);
	}

	[Fact]
	public void CoinsAndFightersSurviveARestartThroughThePrefsFile()
	{
		string file = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid() + ".prefs");
		try
		{
			Host.PrefsFile = file;
			PlayerData.Instance.AddCoin(250);
			PlayerData.Instance.AddSausage(7);
			// A newly added fighter starts at level 0, so one level-up stores 1.
			PlayerData.Instance.UpdateSausageLevel(7);

			// Resetting with the same file reloads the saved values. Fighter 1 still reads 1
			// because it is owned from the start.
			Host.Reset();
			Host.PrefsFile = file;
			Assert.Equal(250, PlayerData.Instance.Coin);
			Assert.Equal(1, PlayerData.Instance.GetSausageCount(7));
			Assert.Equal(1, PlayerData.Instance.GetSausageLevel(7));
			Assert.Equal(1, PlayerData.Instance.GetSausageCount(1));
		}
		finally { File.Delete(file); }
	}
}
