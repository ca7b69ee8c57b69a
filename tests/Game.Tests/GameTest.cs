using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts every test from a fresh engine and fresh game statics, with the example's scene builders.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected static readonly string Root = FindRoot();
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Host.Out = output;
		Restart(null);
	}

	/// <summary>A fresh engine and game statics, as at a program start, with PlayerPrefs kept in prefsFile.</summary>
	protected static void Restart(string prefsFile)
	{
		Host.Reset();
		Host.WwwFolder = Path.Combine(Root, "stubs", "www");
		Host.DebugBuild = false;
		Host.PrefsFile = prefsFile;
		GameMain.playMode = PlayMode.SINGLE_MODE;
		GameMain.gameMode = GameMode.NORMAL;
		GameMain.player1Sausage = 0;
		GameMain.player2Sausage = 1;
		GameMain.sausageGachaGetNo = -1;
		GameMain.prevScene = "Title";
		GameMain.isCreditRoll = false;
		GameMain.isLoginBonus = false;
		GameMain.isClear = false;
		GameMain.isMasterLoad = false;
		GameMain.loginBonuTreasureCoin = 0;
		CommonConst.LOGIN_BONUS_LIST.Clear();
		CommonConst.NEWS_LIST.Clear();
		NativeToolkit.Scheduled.Clear();
		Scenes.RegisterAll();
	}

	public void Dispose()
	{
		Host.Out = Console.Out;
		Time.timeScale = 1f;
	}

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "README.md"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	/// <summary>A player past the tutorial with coins and the given fighters, at Title.</summary>
	protected void StartVeteran(int coins, params int[] fighters)
	{
		PlayerPrefs.SetInt("IsTutorial", 0);
		PlayerPrefs.SetInt("Coin", coins);
		foreach (int no in fighters) PlayerPrefs.SetInt("Susage" + no, 1);
		Host.LoadScene("Title");
	}

	/// <summary>Today's login bonus is already claimed, so Title does its slide-in, news and crown.</summary>
	protected static void ClaimTodaysLoginBonus()
	{
		PlayerPrefs.SetString("LoginBonus2", "1:" + DateTime.Now.ToString("yyyy/MM/dd"));
	}

	protected void Cmd(params string[] lines)
	{
		foreach (string line in lines) Play.Command(line);
		Assert.DoesNotContain("exception:", output.ToString());
		Assert.DoesNotContain("error:", output.ToString());
	}

	protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

	protected static T Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>The active object at a slash path from a scene root.</summary>
	protected static GameObject At(string path)
	{
		return Host.SceneObjects.FirstOrDefault(o => o.activeInHierarchy && PathOf(o) == path);
	}

	protected static string Text(string path)
	{
		GameObject o = At(path);
		Assert.True(o != null, "no active " + path);
		return o.GetComponent<UILabel>().text;
	}

	protected static string PathOf(GameObject o)
	{
		string path = o.name;
		for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
