using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 共通関数．
/// </summary>
public static class CommonFunc {

	private const string SCREENSHOT_NAME = "screenshot.png";

	/// <summary>スクリーンショット撮影中</summary>
	public static bool isTakeSpanShot = false;

	public static string GetLocalizeText(string key) {
		return I2.Loc.LocalizationManager.GetTermTranslation(key);
	}

	/// <summary>
	/// 秒数を "HH:MM:SS" にする．
	/// </summary>
	public static string GetTimeString(int seconds) {
		// Hours do not wrap at 24, so 90061 seconds gives 25:01:01; negative seconds give minus
		// signs.
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
	}

	/// <summary>
	/// レベル lv のスキル説明．{0} が効果(%)、{1} が条件値．
	/// </summary>
	public static string GetSkillText(SausageData data, int lv) {
		if(data.SkillType == 0) {
			return string.Empty;
		}
		// Passing false makes lv count in every game mode. The term key reads like SkillText2_1
		// and must take {0} and {1}.
		return string.Format(GetLocalizeText("SkillText" + data.SkillType + "_" + data.ConditionType), data.CalcSkillValue(false, lv), data.ConditionValue);
	}

	/// <summary>
	/// ソーセージ No のレベル lv の能力値．
	/// </summary>
	public static int CalcUpdateValue(int no, int lv, StatusKind kind) {
		// no is 1-based; 0 or a number past the table throws IndexOutOfRangeException.
		return CommonConst.SAUSAGE_DATA_LIST[no - 1].CalcValue(kind, lv);
	}

	public static List<SausageData> GetRareSausageList(CommonConst.Rare rare) {
		List<SausageData> list = new List<SausageData>();
		for(int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
			if(CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare) {
				list.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// エンディングのソーセージ（No 26）を持っていればクリア．
	/// </summary>
	public static bool IsGameClear() {
		return PlayerData.Instance.GetSausageCount(26) > 0;
	}

	/// <summary>
	/// フレームの描画が終わってから画面を保存する．終わるまで isTakeSpanShot が true．
	/// </summary>
	public static IEnumerator TakeScreenshot() {
		isTakeSpanShot = true;
		yield return new WaitForEndOfFrame();
		ScreenCapture.CaptureScreenshot(SCREENSHOT_NAME);
		isTakeSpanShot = false;
	}

	public static void ShareScore(int winCount) {
		// The share reads the file from persistentDataPath, where Unity saves a relative
		// CaptureScreenshot name on mobile.
		NativeShare.Share(string.Format(GetLocalizeText("Share Score"), winCount), ScreenshotPath());
	}

	public static void ShareSusage(int no) {
		NativeShare.Share(string.Format(GetLocalizeText("Share Sausage"), CommonConst.SAUSAGE_DATA_LIST[no - 1].Name), ScreenshotPath());
	}

	private static string ScreenshotPath() {
		return Path.Combine(Application.persistentDataPath, SCREENSHOT_NAME);
	}
}
