/*
 * Keeps the player's saved progress in memory and mirrors it in PlayerPrefs. It covers coins,
 * settings flags, sausage counts and levels, cooldown timers for the coin treasure, ad-movie coins
 * and collab missions, and login bonus strings. Awake runs Init, which first sets defaults and
 * then overwrites them with any stored values. Most setters and mutators update the field, write
 * the matching key and call PlayerPrefs.Save at once. Timers are stored as absolute times in
 * DATE_FORMAT and reported as seconds remaining, with a year-2000 value meaning ready now.
 * PlayerSausageData is a small fixed pair of an obtained flag and a count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : ManagerBase<PlayerData> {
    public PlayerData() {
    }

    #region 定数

    /// <summary>
    /// These strings are the PlayerPrefs keys that existing saves were written under, so renaming
    /// one makes that saved value unreadable and it falls back to its default.
    /// </summary>
    const string KEY_SOUND = "Sound";
    const string KEY_COIN = "Coin";
    const string KEY_NEXT_GET_TREASURE_TIME = "NextGetTreasureTime";
    const string KEY_NEXT_COIN_MOVIE = "NextCoinMovie";
    /// <summary>
    /// Sausage keys are built by appending the sausage No, so sausage 3 is stored under "Susage3"
    /// and its level under "SusageLevel3".
    /// </summary>
    const string KEY_SAUSAGE_COUNT = "Susage";
    const string KEY_SAUSAGE_LEVEL = "SusageLevel";
    const string KEY_IS_TUTORIAL = "IsTutorial";
    const string KEY_LANGUAGE = "Language";
    const string KEY_MAX_WIN_COUNT = "MaxWinCount";
    const string KEY_REMINDER = "Reminder";
    const string KEY_LOGIN_BONUS = "LoginBonus";
    const string KEY_NEWS_DAY = "NewsDay";
    const string KEY_COLLABO_MISSION_CLEAR_COUNT = "CMClearCount";
    const string KEY_COLLABO_MISSION_NEXT_TIME = "CMNextTime";
    /// <summary>
    /// Used both to write timers and to read them back with ParseExact in Init, so the two must
    /// stay identical or stored timers reset to the year-2000 value.
    /// </summary>
    const string DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";

    /// <summary>
    /// Cooldown lengths in hours, passed to AddHours.
    /// </summary>
    const int TREASURE_INTERVAL = 3;
    const int COIN_MOVIE_INTERVAL = 1;

    /// <summary>
    /// When the clear count is set to exactly this value, the setter grants a sausage.
    /// </summary>
    public const int COLLABO_MISSION_COUNT = 5;
    public const int COLLABO_MISSION_INTERVAL = 3;

    public static readonly DateTime COLLABO_START_TIME = DateTime.Parse("2017/01/01 00:00:00");
    public static readonly DateTime COLLABO_END_TIME = DateTime.Parse("2017/07/31 00:00:00");
    public static readonly DateTime COLLABO_CHARA_USE_END_TIME = DateTime.Parse("2017/09/30 23:59:59");

    #endregion

    private int sound;


    private int coin;
    public int Coin {
        get {
            return coin;
        }
    }

    private int isTutorial;

    private int isReminder;

    private int language;

    private DateTime nextGetTreasureTime;

    private DateTime nextMovieTime;

    private DateTime newsDate;

    /// <summary>
    /// Maps sausage No to the number of copies owned; sausageLevel maps sausage No to its level.
    /// </summary>
    private Dictionary<int, int> sausageList;

    private Dictionary<int, int> sausageLevel;

    private DateTime collaboMissionNextTime;

    private int collaboMissionClearCount;

    /// <summary>
    /// Each of these flag setters writes through to PlayerPrefs and saves immediately.
    /// </summary>
    public int Sound {
        get {
            return sound;
        }
        set {
            sound = value;
            PlayerPrefs.SetInt(KEY_SOUND, sound);
            PlayerPrefs.Save();
        }
    }

    public int Language {
        get {
            return language;
        }
        set {
            language = value;
            PlayerPrefs.SetInt(KEY_LANGUAGE, language);
            PlayerPrefs.Save();
        }
    }



    public int IsTutorial {
        get {
            return isTutorial;
        }
        set {
            isTutorial = value;
            PlayerPrefs.SetInt(KEY_IS_TUTORIAL, isTutorial);
            PlayerPrefs.Save();
        }
    }

    public int IsReminder {
        get {
            return isReminder;
        }
        set {
            isReminder = value;
            PlayerPrefs.SetInt(KEY_REMINDER, isReminder);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Not cached in a field: each get reads PlayerPrefs and returns 0 while the key is absent.
    /// </summary>
    public int MaxWinCount {
        get {
            int count = 0;
            if (PlayerPrefs.HasKey(KEY_MAX_WIN_COUNT)) {
                count = PlayerPrefs.GetInt(KEY_MAX_WIN_COUNT);
            }
            return count;
        }
        set {
            PlayerPrefs.SetInt(KEY_MAX_WIN_COUNT, value);
            PlayerPrefs.Save();
        }
    }

    public DateTime NewsDate {
        get {
            return newsDate;
        }
    }

    /// <summary>
    /// The day is written with DATE_FORMAT, but Init reads it back with culture-dependent TryParse
    /// rather than ParseExact.
    /// </summary>
    public void UpdateNewsDate(DateTime day) {
        newsDate = day;
        PlayerPrefs.SetString(KEY_NEWS_DAY, day.ToString(DATE_FORMAT));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Truncates toward zero, so a time 3 hours ahead gives 10800. A time already passed, such as
    /// the year-2000 value, gives a negative number.
    /// </summary>
    public int GetNextCollaboMissionTime() {
        return (int)(collaboMissionNextTime - DateTime.Now).TotalSeconds;
    }

    public void CollaboMissionStart() {
        DateTime time = DateTime.Now;
        collaboMissionNextTime = time.AddHours(COLLABO_MISSION_INTERVAL);
        string nextDate = collaboMissionNextTime.ToString(DATE_FORMAT);
        PlayerPrefs.SetString(KEY_COLLABO_MISSION_NEXT_TIME, nextDate);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The year-2000 value makes GetNextCollaboMissionTime negative, and deleting the key keeps
    /// Init on that value after a restart.
    /// </summary>
    public void ResetCollaboMissionTime() {
        collaboMissionNextTime = DateTime.Parse("2000/01/01 00:00:00");
        PlayerPrefs.DeleteKey(KEY_COLLABO_MISSION_NEXT_TIME);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// 達成数加算
    /// </summary>
    public int CollaboMissionClearCount {
        get {
            return collaboMissionClearCount;
        }
        // The reward fires only on an exact match. Going from 4 to 6 grants nothing, and setting 5
        // again grants another copy of sausage 37. AddSausage saves its own key before the count
        // itself is saved.
        set {
            collaboMissionClearCount = value;
            if (collaboMissionClearCount == COLLABO_MISSION_COUNT) {
                AddSausage(37);
            }
            PlayerPrefs.SetInt(KEY_COLLABO_MISSION_CLEAR_COUNT, collaboMissionClearCount);
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// コインを加算する
    /// </summary>
    public void AddCoin(int value) {
        // No bounds check is made, so a negative value lowers the balance without the zero test
        // that UseCoin applies.
        coin += value;
        PlayerPrefs.SetInt(KEY_COIN, coin);
        PlayerPrefs.Save();
    }

    /// <summary>
    ///  コインを減算する。0の場合はfalseを返す
    /// </summary>
    public bool UseCoin(int value) {

        // A balance exactly equal to the cost succeeds and leaves 0. For example, coin 100 with
        // value 100 returns true, while value 101 returns false and leaves coin and storage
        // unchanged.
        if ((coin - value) < 0) {
            return false;
        }
        else {
            coin -= value;
            PlayerPrefs.SetInt(KEY_COIN, coin);
            PlayerPrefs.Save();

            return true;
        }

    }

    /// <summary>
    /// コインの大お宝を獲得する
    /// </summary>
    public void GetCoinTreasure() {
        DateTime time = DateTime.Now;
        // 時間を設定する
        nextGetTreasureTime = time.AddHours(TREASURE_INTERVAL);
        string nextDate = nextGetTreasureTime.ToString(DATE_FORMAT);
        PlayerPrefs.SetString(KEY_NEXT_GET_TREASURE_TIME, nextDate);
        PlayerPrefs.Save();

        // Reads the reminder flag from PlayerPrefs with a default of 1, not from the isReminder
        // field. The IsReminder setter keeps the two in step.
        if (PlayerPrefs.GetInt(KEY_REMINDER, 1) == 1) {

            SetCoinTreasureNotification();

        }
    }

    /// <summary>
    /// 広告でコインを獲得する
    /// </summary>
    public void GetMovieCoin() {

        // Goes through the singleton Instance rather than this, then starts the
        // COIN_MOVIE_INTERVAL cooldown.
        ManagerBase<PlayerData>.Instance.AddCoin(100);

        DateTime time = DateTime.Now;
        // 時間を設定する
        nextMovieTime = time.AddHours(COIN_MOVIE_INTERVAL);
        string nextDate = nextMovieTime.ToString(DATE_FORMAT);
        PlayerPrefs.SetString(KEY_NEXT_COIN_MOVIE, nextDate);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// 次回大お宝獲得時間までの秒数を取得する
    /// </summary>
    public int GetNextTreasureTime() {
        // Positive while the treasure is cooling down, zero or negative once it can be collected.
        return (int)(nextGetTreasureTime - DateTime.Now).TotalSeconds;
    }

    /// <summary>
    /// 次回動画終了時間までの秒数を取得する
    /// </summary>
    public int GetNextMovieTime() {
        return (int)(nextMovieTime - DateTime.Now).TotalSeconds;
    }


    /// <summary>
    /// 大お宝獲得時間をリセットする
    /// </summary>
    public void ResetTreasureTime() {
        // Only the treasure key is deleted. nextMovieTime is reset in memory alone, so Init
        // reloads the stored movie time on the next launch.
        PlayerPrefs.DeleteKey(KEY_NEXT_GET_TREASURE_TIME);
        nextGetTreasureTime = DateTime.Parse("2000/01/01 00:00:00");
        nextMovieTime = DateTime.Parse("2000/01/01 00:00:00");
    }

    /// <summary>
    /// ローカル通知設定（コイン大宝箱）
    /// </summary>
    public void SetCoinTreasureNotification() {
        // テキスト
        string title = CommonFunc.GetLocalizeText("Title Name");
        string msg = CommonFunc.GetLocalizeText("Collect Coin Message");

        // 通知するまでの時間
        int minutes = GetNextTreasureTime() / 60;
        int alarm = 5;

        // Existing local notifications are cleared before scheduling, so repeated calls do not
        // stack treasure reminders.
        NativeToolkit.ClearAllLocalNotifications();
        NativeToolkit.ScheduleLocalNotification(title
                                                , msg
                                                , 0
                                                , minutes + alarm
                                                , "default_sound", true, "ic_notification", "ic_notification_large");
    }



    // Use this for initialization
    void Awake() {
        // Unity calls Awake when the object loads, so stored data is in memory before other code
        // reads these properties.
        Init();
    }

    /// <summary>
    /// Every field is reset to a default first, so Init can be called again to reload from
    /// PlayerPrefs.
    /// </summary>
    public override void Init() {
        coin = 0;
        sound = 1;
        isTutorial = 1;
        isReminder = 1;
        sausageList = new Dictionary<int, int>();
        sausageLevel = new Dictionary<int, int>();
        language = 0;
        collaboMissionClearCount = 0;

        if (PlayerPrefs.HasKey(KEY_SOUND)) {
            sound = PlayerPrefs.GetInt(KEY_SOUND);
        }

        if (PlayerPrefs.HasKey(KEY_COIN)) {
            coin = PlayerPrefs.GetInt(KEY_COIN);
        }

        if (PlayerPrefs.HasKey(KEY_LANGUAGE)) {
            language = PlayerPrefs.GetInt(KEY_LANGUAGE);
        }
        else {
            // With no saved language, the current I2 localization language is matched against
            // LANGUAGE_LIST. The last matching index wins, and no match leaves 0.
            string languageText = I2.Loc.LocalizationManager.CurrentLanguage;
            for (int i = 0; i < CommonConst.LANGUAGE_LIST.Length; i++) {
                if (languageText == CommonConst.LANGUAGE_LIST[i]) {
                    language = i;
                }
            }
        }


        if (PlayerPrefs.HasKey(KEY_IS_TUTORIAL)) {
            isTutorial = PlayerPrefs.GetInt(KEY_IS_TUTORIAL);
        }

        if (PlayerPrefs.HasKey(KEY_REMINDER)) {
            isReminder = PlayerPrefs.GetInt(KEY_REMINDER);
        }

        newsDate = DateTime.Parse("2000/01/01 00:00:00");
        if (PlayerPrefs.HasKey(KEY_NEWS_DAY)) {
            // A value that cannot be read under the current culture keeps the year-2000 sentinel.
            if (!DateTime.TryParse(PlayerPrefs.GetString(KEY_NEWS_DAY), out newsDate)) {
                newsDate = DateTime.Parse("2000/01/01 00:00:00");
            }
        }

        // Sausage 1 starts owned with one copy even on a fresh save. A stored count replaces it,
        // which is why the loop checks ContainsKey before adding.
        sausageList.Add(1, 1);

        for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
            SausageData data = CommonConst.SAUSAGE_DATA_LIST[i];
            if (PlayerPrefs.HasKey(KEY_SAUSAGE_COUNT + data.No)) {

                if (sausageList.ContainsKey(data.No)) {
                    sausageList[data.No] = PlayerPrefs.GetInt(KEY_SAUSAGE_COUNT + data.No);
                }
                else {
                    sausageList.Add(data.No, PlayerPrefs.GetInt(KEY_SAUSAGE_COUNT + data.No));
                }

            }
            if (PlayerPrefs.HasKey(KEY_SAUSAGE_LEVEL + data.No)) {

                // Add throws on a repeated key, so each No in SAUSAGE_DATA_LIST must be unique.
                // Every listed sausage gets a level entry, 0 when none is stored.
                sausageLevel.Add(data.No, PlayerPrefs.GetInt(KEY_SAUSAGE_LEVEL + data.No));
            }
            else {
                sausageLevel.Add(data.No, 0);
            }
        }


        // Each timer starts at the year-2000 value and keeps it when the key is missing, empty or
        // fails ParseExact. A null provider means the current culture is used.
        nextGetTreasureTime = DateTime.Parse("2000/01/01 00:00:00");
        if (PlayerPrefs.HasKey(KEY_NEXT_GET_TREASURE_TIME)) {
            string nextDate = PlayerPrefs.GetString(KEY_NEXT_GET_TREASURE_TIME);
            if (!string.IsNullOrEmpty(nextDate)) {
                try {
                    nextGetTreasureTime = DateTime.ParseExact(nextDate, PlayerData.DATE_FORMAT, null);
                }
                catch (Exception) {
                    nextGetTreasureTime = DateTime.Parse("2000/01/01 00:00:00");
                }
            }
        }


        nextMovieTime = DateTime.Parse("2000/01/01 00:00:00");
        if (PlayerPrefs.HasKey(KEY_NEXT_COIN_MOVIE)) {
            string nextDate = PlayerPrefs.GetString(KEY_NEXT_COIN_MOVIE);
            if (!string.IsNullOrEmpty(nextDate)) {
                try {
                    nextMovieTime = DateTime.ParseExact(nextDate, PlayerData.DATE_FORMAT, null);
                }
                catch (Exception) {
                    nextMovieTime = DateTime.Parse("2000/01/01 00:00:00");
                }
            }
        }

        collaboMissionNextTime = DateTime.Parse("2000/01/01 00:00:00");
        if (PlayerPrefs.HasKey(KEY_COLLABO_MISSION_NEXT_TIME)) {
            string nextDate = PlayerPrefs.GetString(KEY_COLLABO_MISSION_NEXT_TIME);
            if (!string.IsNullOrEmpty(nextDate)) {
                try {
                    collaboMissionNextTime = DateTime.ParseExact(nextDate, PlayerData.DATE_FORMAT, null);
                }
                catch (Exception) {
                    collaboMissionNextTime = DateTime.Parse("2000/01/01 00:00:00");
                }
            }
        }
        if (PlayerPrefs.HasKey(KEY_COLLABO_MISSION_CLEAR_COUNT)) {
            // Assigned to the field directly, bypassing the setter, so loading a count of 5 does
            // not grant the reward again.
            collaboMissionClearCount = PlayerPrefs.GetInt(KEY_COLLABO_MISSION_CLEAR_COUNT);
        }



    }

    public override void InitFinished() {
    }

    /// <summary>
    /// ソーセージを加算する
    /// </summary>
    public void AddSausage(int id) {
        // The first copy of an id creates the entry with 1, and later copies increment it.
        if (sausageList.ContainsKey(id)) {
            sausageList[id]++;
        }
        else {
            sausageList.Add(id, 1);
        }

        PlayerPrefs.SetInt(KEY_SAUSAGE_COUNT + id, sausageList[id]);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// ソーセージ数を取得する
    /// </summary>
    public int GetSausageCount(int id) {
        if (sausageList.ContainsKey(id)) {
            return sausageList[id];
        }
        return 0;
    }

    /// <summary>
    /// ソーセージのLvを上げる
    /// </summary>
    public void UpdateSausageLevel(int id) {
        if (sausageLevel.ContainsKey(id)) {
            sausageLevel[id]++;
        }
        else {
            sausageLevel.Add(id, 1);
        }

        // Level entries are created lazily, so an id not in SAUSAGE_DATA_LIST reaches level 1 on
        // its first call.
        PlayerPrefs.SetInt(KEY_SAUSAGE_LEVEL + id, sausageLevel[id]);
        PlayerPrefs.Save();

    }

    public void SetSausageLevel(int id, int lv) {

        // The indexer adds the id if it is missing, so this works for ids Init never loaded.
        sausageLevel[id] = lv;
        PlayerPrefs.SetInt(KEY_SAUSAGE_LEVEL + id, lv);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// ソーセージのLvを取得する
    /// </summary>
    public int GetSausageLevel(int id) {
        // Missing ids report level 0, matching the default Init gives listed sausages.
        if (sausageLevel.ContainsKey(id)) {
            return sausageLevel[id];
        }
        return 0;
    }


    /// <summary>
    /// ソーセージ入手種類数を取得する
    /// </summary>
    public int GetSausageKindCount(CommonConst.Rare rare) {
        int count = 0;
        for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
            if (CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare) {
                // Each owned character counts once, however many copies are held.
                if (GetSausageCount(CommonConst.SAUSAGE_DATA_LIST[i].No) > 0) count++;
            }
        }
        return count;
    }

    /// <summary>
    /// ログインボーナスを日付を取得する
    /// </summary>
    public string GetLoginBonus(int loginBonusId) {
        // Returns the stored "count:date" string from SetLoginBonus, or null when nothing is
        // stored for this id.
        if (PlayerPrefs.HasKey(KEY_LOGIN_BONUS + loginBonusId)) {
            return PlayerPrefs.GetString(KEY_LOGIN_BONUS + loginBonusId);
        }
        return null;
    }


    /// <summary>
    /// ログインボーナスの日付を設定する
    /// </summary>
    public void SetLoginBonus(int loginBonusId, string date, int count) {

        // Count comes first, so count 3 is stored as "3:" followed by the date string.
        string key = count + ":" + date;

        PlayerPrefs.SetString(KEY_LOGIN_BONUS + loginBonusId, key);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// ログインボーナスを削除
    /// </summary>
    public void DeleteLoginBonus(int loginBonusId) {
        PlayerPrefs.DeleteKey(KEY_LOGIN_BONUS + loginBonusId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コラボキャラを使用できるかどうか
    /// </summary>
    public bool useCollaboChara() {
        // Compares against local time and includes the end second itself.
        return DateTime.Now <= COLLABO_CHARA_USE_END_TIME;
    }
}

/// <summary>
/// Both values are fixed at construction with no setters, so a changed state needs a new instance.
/// </summary>
public class PlayerSausageData {

    bool getFlg;
    public bool GetFlg {
        get {
            return getFlg;
        }
    }
    int getCount;
    public int GetCount {
        get {
            return getCount;
        }
    }


    public PlayerSausageData(bool getFlg = false, int getCount = 0) {
        this.getFlg = getFlg;
        this.getCount = getCount;
    }
}
