/*
 * Runs one battle scene from the ready animation to the result screens. Awake picks a single-mode
 * opponent and a background, then calls Init. Init resets the UI, loads both fighters through
 * their PlayerInputManager and starts ReadyAnim, which sets gameState to PLAY after a pause.
 * Assigning a result value to gameState is the one place where end-of-battle sounds and result
 * coroutines start. In single mode, BattleWinAnim pays coins and calls NextStage, which counts the
 * win, picks the next background and opponent, and calls Init again one second later. The
 * nextClick flag blocks repeated button presses until the next ReadyAnim finishes, and Update
 * redraws the gauges every frame.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Other scripts reach this object through ManagerBase&lt;BattleManager&gt;.Instance, and Update
/// reads its own state the same way.
/// </summary>
public class BattleManager : ManagerBase<BattleManager>
{
    /// <summary>
    /// WAIT covers the time from Init to the end of ReadyAnim, and ReadyAnim sets PLAY. The result
    /// values only have an effect when assigned through the gameState setter, which starts the
    /// matching animation.
    /// </summary>
    public enum GameState
    {
        WAIT,//開始前
        PLAY,//ゲーム中
        RESULT_LOSE,//負け
        RESULT_GAMEOVER,//ゲームオーバー
        RESULT_WIN,//勝ち
        TUTORIAL_WIN,//チュートリアル用

        PLAYER_1_WIN, //1P勝ち
        PLAYER_2_WIN, //2P勝ち
    }
    private GameState _gameState;
    /// <summary>
    /// The setter runs its switch on every assignment, so assigning a result value starts its
    /// sounds and coroutine again each time. WAIT and PLAY match no case and only store the value.
    /// </summary>
    public GameState gameState
    {
        set {
            _gameState = value;           
            switch (_gameState)
            {
                // In collabo mode a win also raises the collabo mission clear count, and
                // BattleWinAnim then decides whether to move on automatically or show the title
                // button.
                case GameState.RESULT_WIN:
                    ManagerBase<SoundManager>.Instance.StopBgm();
                    ManagerBase<SoundManager>.Instance.PlaySe("Event 12", 1, 1);

                    //リレーモード
                    if (GameMain.playMode == PlayMode.COLLABO_MODE)
                    {
                        ManagerBase<PlayerData>.Instance.CollaboMissionClearCount++;
                    }

                    StartCoroutine(BattleWinAnim());
                    ManagerBase<SoundManager>.Instance.PlaySe("people-stadium-cheer2", 1, 1);
                    break;
                // SkipBtn and RetryBtn are hidden here so that BattleLoseAnim can reveal them one
                // second later, after the lose panel has faded in.
                case GameState.RESULT_LOSE:
                    mainCameraAnimator.SetTrigger("win2");
                    ManagerBase<SoundManager>.Instance.StopBgm();
                    ManagerBase<SoundManager>.Instance.PlaySe("Event 8", 1, 1);
                    gameLoseObj.transform.Find("SkipBtn").gameObject.SetActive(false);
                    gameLoseObj.transform.Find("RetryBtn").gameObject.SetActive(false);
                    StartCoroutine(BattleLoseAnim());
                    break;
                // The lose panel is replaced by the game over panel, with WinCount shrunk to zero
                // scale and every button hidden. GameOverAnim fills in the text and turns the
                // buttons back on according to the play mode.
                case GameState.RESULT_GAMEOVER:
                    ManagerBase<SoundManager>.Instance.StopBgm();
                    gameLoseObj.SetActive(false);
                    gameOverObj.SetActive(true);
                    gameOverObj.transform.Find("WinCount").localScale = Vector3.zero;
                    gameOverObj.transform.Find("GoTreasureBox").gameObject.SetActive(false);
                    gameOverObj.transform.Find("GoGacha").gameObject.SetActive(false);
                    gameOverObj.transform.Find("TitleBtn").gameObject.SetActive(false);
                    gameOverObj.transform.Find("ShareBtn").gameObject.SetActive(false);
                    gameOverObj.transform.Find("ReaderBoardBtn").gameObject.SetActive(false);

                    StartCoroutine(GameOverAnim());
                    break;

                // This is the two-player result: the camera animator gets "win1", and the title
                // and retry buttons stay hidden until Player1WinAnim turns them on after one
                // second.
                case GameState.PLAYER_1_WIN:
                    mainCameraAnimator.SetTrigger("win1");
                    ManagerBase<SoundManager>.Instance.StopBgm();
                    ManagerBase<SoundManager>.Instance.PlaySe("Event 12", 1, 1);
                    game1pWin.transform.Find("TitleBtn").gameObject.SetActive(false);
                    game1pWin.transform.Find("RetryBtn").gameObject.SetActive(false);
                    StartCoroutine(Player1WinAnim());
                    ManagerBase<SoundManager>.Instance.PlaySe("people-stadium-cheer2", 1, 1);
                    break;
                // This mirrors the player 1 result, using the "win2" camera trigger and the
                // game2pWin panel.
                case GameState.PLAYER_2_WIN:
                    mainCameraAnimator.SetTrigger("win2");
                    ManagerBase<SoundManager>.Instance.StopBgm();
                    ManagerBase<SoundManager>.Instance.PlaySe("Event 12", 1, 1);
                    game2pWin.transform.Find("TitleBtn").gameObject.SetActive(false);
                    game2pWin.transform.Find("RetryBtn").gameObject.SetActive(false);
                    StartCoroutine(Player2WinAnim());
                    ManagerBase<SoundManager>.Instance.PlaySe("people-stadium-cheer2", 1, 1);
                    break;

                // CoinGacha is hidden so that TutorialWinAnim can reveal it two seconds later,
                // after the panel itself appears at one second.
                case GameState.TUTORIAL_WIN:
                    mainCameraAnimator.SetTrigger("win1");
                    ManagerBase<SoundManager>.Instance.StopBgm();
                    ManagerBase<SoundManager>.Instance.PlaySe("Event 12", 1, 1);
                    gameTutorialWinObj.transform.Find("CoinGacha").gameObject.SetActive(false);
                    gameTutorialWinObj.transform.Find("TitleBtn").gameObject.SetActive(false);
                    StartCoroutine(TutorialWinAnim());                  
                    ManagerBase<SoundManager>.Instance.PlaySe("people-stadium-cheer2", 1, 1);
                    break;
            }
        }
        get {
            return _gameState;
        }
    }
    /// <summary>
    /// This is a read-only view of winCount, which ShareScore passes on for sharing.
    /// </summary>
    public int WinCount
    {
        get { return winCount; }
    } 
    /// <summary>
    /// This is a read-only view of the opponent level that NpcRandomSelect computes in single mode.
    /// </summary>
    public int NpcLv
    {
        get { return npcLv; }
    }
    public enum AttackType
    {
        PATTERN_1,//パターン1        
    }

    public GameObject mainCamera;
    public GameObject player;
    public GameObject floor;
    public PlayerInputManager player1InputManager;
    public PlayerInputManager player2InputManager;
    public Exploder.ExploderObject exploderObj;
    public UISprite bgSprite;
    public GameObject[] lightList;
    public GameObject trail;
    public Animator mainCameraAnimator;

    /// <summary>
    /// Retry sets this to true, and nothing in this class sets it back to false. After that,
    /// BattleLoseAnim no longer offers RetryBtn for the rest of the scene.
    /// </summary>
    private bool isRetry;
    public GameObject lapchon;

    //UI
    [Header("UI")]
    public UILabel player1KindLabel;
    public UILabel player2KindLabel;
    public UILabel player1NameLabel;
    public UILabel player2NameLabel;
    public UISprite player1HpGauge;
    public UISprite player2HpGauge;
    public UISprite player1HpGauge2;
    public UISprite player2HpGauge2;
    public UISprite player1PowerGauge;
    public UISprite player2PowerGauge;
    public GameObject readyObj;    
    public GameObject bossReadyObj;
    public GameObject backBtn;
    public GameObject bossGaugeObj;
    public UISprite bossGauge;
    public GameObject tutorial1p;
    public GameObject tutorial2p;
    public UILabel player1SkillLabel;
    public UILabel player2SkillLabel;

    //DebugUI
    [Header("DebugUI")]
    public UILabel debugLabel;
    public UILabel player1StatusLabel;
    public UILabel player2StatusLabel;

    //UI 一人プレイのみ
    [Header("UI 一人プレイのみ")]
    public UILabel winCountLabel;
    public UILabel nowCoinCountLabel;
    public GameObject gameWinObj;
    public GameObject gameLoseObj;
    public GameObject gameOverObj;
    public GameObject gameTutorialWinObj;

    /// <summary>
    /// NpcRandomSelect sets this. Init reads it to pick the boss BGM, and ReadyAnim reads it to
    /// show the boss panel and wait longer.
    /// </summary>
    private bool isBoss;
    /// <summary>
    /// This counts wins in the current run. NextStage adds one before using it, and the debug W key
    /// adds one as well.
    /// </summary>
    private int winCount;
    private int npcLv;
    /// <summary>
    /// This is a double-press guard set by NextStage, Retry, BattleModeRetry, BackBtn and GoTitle,
    /// and cleared only at the end of ReadyAnim. From a press until the next bout starts, every
    /// guarded handler returns at once.
    /// </summary>
    private bool nextClick;

    /// <summary>
    /// Init snaps the camera back to this position. The win animations tween toward the player 1
    /// position on a single-mode win and toward the player 2 position on a loss.
    /// </summary>
    private readonly Vector3 defaultMainCameraPos = new Vector3(0.0f, 0.0f, -5.43f);
    private readonly Vector3 player1WinMainCameraPos = new Vector3(-1.83f, -0.76f, -3.36f);
    private readonly Vector3 player2WinMainCameraPos = new Vector3(1.83f, -0.76f, -3.36f);
    /// <summary>
    /// This colour is written back to a power gauge when its power falls below maximum, replacing
    /// whatever colour the pulse tween left behind.
    /// </summary>
    private readonly Vector4 POWER_DEFAULT_COLOR = new Vector4(1.0f,192 / 255.0f, 79 / 255.0f,1.0f);

    //UI 二人プレイのみ
    [Header("UI 二人プレイのみ")]
    public GameObject game1pWin;
    public GameObject game2pWin;

    /// <summary>
    /// This is false until the first Init calls InitFinished, so that call happens once per scene.
    /// </summary>
    protected bool isInitFinished;
    /// <summary>
    /// These hold the trailing value drawn by the secondary HP bars (HpGauge2). Update lowers each
    /// one toward the real Hp so that recent damage shows as a shrinking strip.
    /// </summary>
    protected float player1PrevHp;
    protected float player2PrevHp;

    /// <summary>
    /// SetBg stores the background here. ChangeGroupBg reads its GroupId, and Init and
    /// BattleModeRetry replay its Bgm.
    /// </summary>
    private BgData nowBgData;
    /// <summary>
    /// RecoverLife saves the NPC's HP here, and Init copies it into player 2 after SetSausage. A
    /// value of zero means nothing is saved, and Init resets it to zero after use.
    /// </summary>
    private float prevNpcHp;

    /// <summary>
    /// The panel appears after one second and CoinGacha after one more, and only then is the
    /// Tutorial analytics event sent.
    /// </summary>
    IEnumerator TutorialWinAnim()
    {
        yield return new WaitForSeconds(1.0f);
        gameTutorialWinObj.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        gameTutorialWinObj.transform.Find("CoinGacha").gameObject.SetActive(true);

        Analytics.CustomEvent("Tutorial", null);
    }

    //勝利演出
    IEnumerator BattleWinAnim()
    {
        // The camera move and the wait both last one second, so the win panel appears just as the
        // camera stops.
        iTween.MoveTo(mainCamera, iTween.Hash("position", player1WinMainCameraPos, "easeType", "easeOutQuad", "time", 1.0f));
        yield return new WaitForSeconds(1.0f);
        gameWinObj.SetActive(true);

        //リレーモードでは無し
        if(GameMain.playMode != PlayMode.COLLABO_MODE)
        {
            // This shows winCount + 1 because winCount is only increased later, in NextStage. For
            // example, after three earlier wins this bout shows 4 followed by the localized "Wins"
            // text.
            gameWinObj.transform.Find("WinCount").GetComponent<UILabel>().text = (winCount + 1) + CommonFunc.GetLocalizeText("Wins");
        }
        else
        {
            gameWinObj.transform.Find("WinCount").gameObject.SetActive(false);
        }

        //勝利時のコインの獲得数
        //対戦相手のレア度によって所持コインを決める
        int getCoinCount = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Coin;
       
        //チュートリアル
        if(GameMain.gameMode == GameMode.TUTORIAL)
        {
            // In the tutorial the reward is cut to 70 percent, rounding up. For example, 15 coins
            // becomes CeilToInt(10.5) = 11.
            getCoinCount = Mathf.CeilToInt(getCoinCount * 0.7f);
        }

        //ゴールドドッグスキルの場合
        if(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SkillType == (int)CommonConst.SkillType.GetCoin)
        {
            ShowSkillText(PlayerKind.PLAYER1, CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SausageSkillName));
            // The bonus is a percentage of the coin count after the tutorial cut. For example, 20
            // coins with a skill value of 50 gives RoundToInt(20 * 50 / 100) = 10, for a total of
            // 30.
            int skillPlusCoin = Mathf.RoundToInt(getCoinCount * CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].CalcSkillValue(true) / 100.0f);
            getCoinCount += skillPlusCoin;
            Debug.Log(skillPlusCoin + "枚スキルで多い");
        }

        // The coins are added to PlayerData before any label changes. nowCoinCountLabel shows the
        // new total only after the 0.5 second wait below.
        ManagerBase<PlayerData>.Instance.AddCoin(getCoinCount);
        gameWinObj.transform.Find("CoinCount").GetComponent<UILabel>().text = getCoinCount.ToString();
        gameWinObj.transform.Find("Coin").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        gameWinObj.transform.Find("CoinCount").gameObject.SetActive(true);

        //カンガルースキルの場合
        if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SkillType == (int)CommonConst.SkillType.Heal)
        {
            ShowSkillText(PlayerKind.PLAYER1, CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SausageSkillName));
            // The heal is a percentage of player 1's MaxHp. For example, a MaxHp of 100 and a
            // skill value of 30 restores 30.
            int skillHeal = Mathf.RoundToInt(player1InputManager.MaxHp * CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].CalcSkillValue(true) / 100.0f);
            Debug.Log(skillHeal +"スキルで回復");
            player1InputManager.Heal(skillHeal);
            ManagerBase<SoundManager>.Instance.PlaySe("Spawn_01");
        }

        nowCoinCountLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
        ManagerBase<SoundManager>.Instance.PlaySe("Coin 01", 1, 1);

        //リレーモードでは無し
        if (GameMain.playMode != PlayMode.COLLABO_MODE)
        {
            // Outside collabo mode the next bout starts with no button press, because NextStage is
            // called straight away. Collabo mode shows TitleBtn instead.
            NextStage();
        }
        else
        {
            gameWinObj.transform.Find("TitleBtn").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// iTween calls this by name as the onupdate callback of the fade in BattleLoseAnim, so the
    /// name and the single float parameter must stay as they are.
    /// </summary>
    public void LoseSetAlpha(float value)
    {
        gameLoseObj.transform.Find("Sprite").GetComponent<UISprite>().alpha = value;
    }

    //敗北演出
    IEnumerator BattleLoseAnim()
    {
        iTween.MoveTo(mainCamera, iTween.Hash("position", player2WinMainCameraPos, "easeType", "easeOutQuad", "time", 1.0f));
        gameLoseObj.SetActive(true);
        Transform spriteTrans = gameLoseObj.transform.Find("Sprite").transform;
        // The alpha starts at zero so that the sprite does not show fully before the fade begins
        // 0.3 seconds later.
        spriteTrans.GetComponent<UISprite>().alpha = 0f;

        // The fade runs from 0 to 1 over 0.5 seconds after a 0.3 second delay, so it ends about
        // 0.8 seconds after the loss.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 0.3f, "time", 0.5f, "onupdate", "LoseSetAlpha"));

        yield return new WaitForSeconds(0.25f);
        // The screenshot coroutine starts 0.25 seconds in, while the lose sprite is still fading
        // in.
        StartCoroutine(CommonFunc.TakeScreenshot());
        yield return new WaitForSeconds(0.75f);

        // Retry is offered only if no retry has been used yet and the ad manager reports a reward
        // movie ready. Otherwise only SkipBtn appears.
        if (!isRetry && ManagerBase<AdManager>.Instance.reward.isPreparedMovieReward())
        {                        
            gameLoseObj.transform.Find("RetryBtn").gameObject.SetActive(true);           
        }
        else
        {
            gameLoseObj.transform.Find("RetryBtn").gameObject.SetActive(false);
        }

        gameLoseObj.transform.Find("SkipBtn").gameObject.SetActive(true);

        Analytics.CustomEvent("Retry", new Dictionary <string,object >(){
                {"Win Count", winCount},
            });
    }

    public void GoTreasureBox()
    {
        // The battle runs at a time scale of 1.3, so the time scale is set back to 1 before the
        // scene changes.
        Time.timeScale = 1;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");
        UnityEngine.SceneManagement.SceneManager.LoadScene("CoinTreasure");
    }

    public void GoGacha()
    {
        Time.timeScale = 1;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Gacha");
    }

    /// <summary>
    /// While the game over panel is active and the next treasure is still counting down, this
    /// redraws the remaining time once per second and keeps the button grey with its collider off.
    /// When the loop ends, either because time ran out or because the panel was hidden, it restores
    /// the normal sprite, collider and title.
    /// </summary>
    IEnumerator GetTreasureTimeAnim()
    {
        UILabel timeLabel = gameOverObj.transform.Find("GoTreasureBox/TimeLabel").GetComponent<UILabel>();                     
        UISprite treasureSprite = gameOverObj.transform.Find("GoTreasureBox").GetComponent<UISprite>();
        yield return new WaitForSeconds(1.0f);     
        while (gameOverObj.activeSelf && ManagerBase<PlayerData>.Instance.GetNextTreasureTime() > 0)
        {
            timeLabel.text = CommonFunc.GetTimeString(ManagerBase<PlayerData>.Instance.GetNextTreasureTime());
            timeLabel.gameObject.SetActive(true);
            treasureSprite.spriteName = "coin_g_icon_g";
            treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(1.0f);
        }

        treasureSprite.spriteName = "coin_g_icon_n";
        treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
        timeLabel.gameObject.SetActive(false);
        gameOverObj.transform.Find("GoTreasureBox/Title").gameObject.SetActive(true);
    }

    //1P勝利演出
    IEnumerator Player1WinAnim()
    {
        iTween.MoveTo(mainCamera, iTween.Hash("position", player1WinMainCameraPos, "easeType", "easeOutQuad", "time", 1.0f));
        game1pWin.SetActive(true);

        // The tween is reset before it plays, so the scale animation runs again on later wins
        // after BattleModeRetry.
        game1pWin.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
        game1pWin.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();       
        yield return new WaitForSeconds(1.0f);
        game1pWin.transform.Find("TitleBtn").gameObject.SetActive(true);
        game1pWin.transform.Find("RetryBtn").gameObject.SetActive(true);

        // A single Winner value of 1 or 2 records which side won the versus match.
        Analytics.CustomEvent("VS Mode", new Dictionary<string, object>(){
            { "Winner", 1},
        });
    }

    //2P勝利演出
    IEnumerator Player2WinAnim()
    {
        iTween.MoveTo(mainCamera, iTween.Hash("position", player2WinMainCameraPos, "easeType", "easeOutQuad", "time", 1.0f));
        game2pWin.SetActive(true);

        game2pWin.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
        game2pWin.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
        yield return new WaitForSeconds(1.0f);
        game2pWin.transform.Find("TitleBtn").gameObject.SetActive(true);
        game2pWin.transform.Find("RetryBtn").gameObject.SetActive(true);

        Analytics.CustomEvent("VS Mode", new Dictionary<string, object>(){
            { "Winner", 2},
        });
    }

    /// <summary>
    /// This public wrapper lets other callers show a skill name for two seconds without running a
    /// coroutine themselves.
    /// </summary>
    public void ShowSkillText(PlayerKind playerKind, string text)
    {
        StartCoroutine(ShowSkillAnim(playerKind, text));
    }

    IEnumerator ShowSkillAnim(PlayerKind playerKind, string text)
    {
        // Each player has their own label. If the same player triggers this twice within two
        // seconds, the first run hides the label set by the second.
        if (playerKind == PlayerKind.PLAYER1)
        {
            player1SkillLabel.text = text;
            player1SkillLabel.gameObject.SetActive(true);
        }
        else
        {
            player2SkillLabel.text = text;
            player2SkillLabel.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(2.0f);

        if (playerKind == PlayerKind.PLAYER1)
        {
            player1SkillLabel.gameObject.SetActive(false);
        }
        else
        {
            player2SkillLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// iTween calls this by name as the onupdate callback of the fade in GameOverAnim.
    /// </summary>
    public void GameOverSetAlpha(float value)
    {
        gameOverObj.transform.Find("Sprite").GetComponent<UISprite>().alpha = value;
    }
    //ゲームオーバー演出
    IEnumerator GameOverAnim()
    {
        Transform spriteTrans = gameOverObj.transform.Find("Sprite").transform;
        spriteTrans.GetComponent<UISprite>().alpha = 0f;

        // The game over sprite fades from 0 to 1 over one second, starting 0.5 seconds in.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 0.5f, "time", 1.0f, "onupdate", "GameOverSetAlpha"));

        //リレーモードは無し
        if (GameMain.playMode != PlayMode.COLLABO_MODE)
        {
            // Only a positive win count is assigned to MaxWinCount and sent as a score, with the
            // leaderboard chosen by the numeric gameMode.
            if (winCount > 0)
            {               
                Debug.Log("hiscore 更新 " + winCount);
                ManagerBase<PlayerData>.Instance.MaxWinCount = winCount;
                Debug.Log("gameMode " + (int)GameMain.gameMode);
                RankingUtility.SetLeaderboardID((int)GameMain.gameMode);
                RankingUtility.ReportScore(winCount);
            }
            
            Analytics.CustomEvent("gameOver", new Dictionary<string, object>(){
                { "Win Count", winCount },
            });

            gameOverObj.transform.Find("WinCount").GetComponent<UILabel>().text = winCount.ToString() + CommonFunc.GetLocalizeText("Wins");
        }
        else
        {
            // Collabo mode shows no win count on the game over screen.
            gameOverObj.transform.Find("WinCount").GetComponent<UILabel>().text = string.Empty;
        }

        // The buttons below appear two seconds after the game over state begins.
        yield return new WaitForSeconds(2.0f);

        //リレーモードは無し
        if (GameMain.playMode != PlayMode.COLLABO_MODE)
        {
            UISprite scText = gameOverObj.transform.Find("GoTreasureBox").GetComponent<UISprite>();
            UISprite gacha = gameOverObj.transform.Find("GoGacha").GetComponent<UISprite>();                                               
                                              
            //まだ宝箱出現可能でない場合はカウントダウンを表示
            if (ManagerBase<PlayerData>.Instance.GetNextTreasureTime() > 0)
            {
                gameOverObj.transform.Find("GoTreasureBox").gameObject.SetActive(true);
                gameOverObj.transform.Find("GoTreasureBox/TimeLabel").GetComponent<UILabel>().text = CommonFunc.GetTimeString(ManagerBase<PlayerData>.Instance.GetNextTreasureTime());
                gameOverObj.transform.Find("GoTreasureBox/Title").gameObject.SetActive(false);
                gameOverObj.transform.Find("GoTreasureBox/TimeLabel").gameObject.SetActive(true);
                scText.spriteName = "coin_g_icon_g";
                scText.gameObject.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(GetTreasureTimeAnim());
            }
            else
            {
                gameOverObj.transform.Find("GoTreasureBox").gameObject.SetActive(true);
                gameOverObj.transform.Find("GoTreasureBox/Title").gameObject.SetActive(true);
                gameOverObj.transform.Find("GoTreasureBox/TimeLabel").gameObject.SetActive(false);
                scText.spriteName = "coin_g_icon_n";
                scText.gameObject.GetComponent<BoxCollider>().enabled = true;
            }

            //所持コイン300以下の場合ガチャは遷移しない
            if (ManagerBase<PlayerData>.Instance.Coin < 300)
            {
                gameOverObj.transform.Find("GoGacha").gameObject.SetActive(true);
                gacha.spriteName = "sausage_g_icon_g";
                gacha.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                gameOverObj.transform.Find("GoGacha").gameObject.SetActive(true);
                gacha.spriteName = "sausage_g_icon_n";
                gacha.gameObject.GetComponent<BoxCollider>().enabled = true;
            }

            gameOverObj.transform.Find("ReaderBoardBtn").gameObject.SetActive(true);          
            gameOverObj.transform.Find("ShareBtn").gameObject.SetActive(true);
        }

        // TitleBtn appears in every mode, including collabo mode, where the other buttons stay
        // hidden.
        gameOverObj.transform.Find("TitleBtn").gameObject.SetActive(true);
    }

    public void ShowGameOver()
    {
        // The time scale is reset before the state change so that the game over animation's waits
        // run at normal speed.
        Time.timeScale = 1.0f;
        gameState = GameState.RESULT_GAMEOVER;
        ManagerBase<AdManager>.Instance.interstitialShow();
    }

    /// <summary>
    /// This hides the lose buttons and requests the reward video, and marks the single retry as
    /// used. What happens after the video is left to the ad manager.
    /// </summary>
    public void Retry()
    {
        if (nextClick)
        {
            return;
        }

        nextClick = true;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");

        gameLoseObj.transform.Find("SkipBtn").gameObject.SetActive(false);
        gameLoseObj.transform.Find("RetryBtn").gameObject.SetActive(false);

        ManagerBase<AdManager>.Instance.ShowRewardVideoAd();
        isRetry = true;
    }

    public void BattleModeRetry()
    {
        if (nextClick)
        {
            return;
        }

        nextClick = true;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");
        // The stored background's BGM is restarted, then both fighters are removed and refilled to
        // MaxHp. Init one second later reloads them and clears the win panels' effect.
        ManagerBase<SoundManager>.Instance.PlayBgm(nowBgData.Bgm);

        player1InputManager.DestroyPlayer();
        player2InputManager.DestroyPlayer();

        player1InputManager.Hp = player1InputManager.MaxHp;
        player2InputManager.Hp = player2InputManager.MaxHp;

        game1pWin.SetActive(false);
        game2pWin.SetActive(false);

        // Invoke waits one second of scaled time before calling Init, and Init's ReadyAnim is what
        // clears nextClick again.
        Invoke("Init", 1.0f);
    }


    //ライフを回復して次のバトルへいく
    public void RecoverLife()
    {
        // The NPC's current HP is saved before the fighters are destroyed, so the next Init brings
        // the opponent back wounded while player 1 returns at full HP.
        prevNpcHp = player2InputManager.Hp;
        player1InputManager.DestroyPlayer(); 
        player2InputManager.DestroyPlayer();
        player1InputManager.Hp = player1InputManager.MaxHp;      
    }


    /// <summary>
    /// This is guarded by nextClick and resets the time scale before loading the Select scene.
    /// </summary>
    public void BackBtn()
    {
        if (nextClick)
        {
            return;
        }

        nextClick = true;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3");

        Time.timeScale = 1.0f;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Select");
    }

    //次のバトルへ
    public void NextStage()
    {
        // The time scale is set before the guard, so even a call that nextClick blocks still sets
        // it to 1.3.
        Time.timeScale = 1.3f;
        if (nextClick)
        {
            return;
        }

        nextClick = true;
        // winCount is increased first because UpdateBossGauge, ChangeGroupBg and NpcRandomSelect
        // all read the new value. For example, after the fourth win winCount becomes 4, (4 + 1) %
        // 5 == 0, and the next bout is a boss.
        winCount++;
        UpdateBossGauge();
        ChangeGroupBg();

        player1InputManager.DestroyPlayer();
        player2InputManager.DestroyPlayer();
        NpcRandomSelect();


        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");

        Invoke("Init", 1.0f);
    }


    /// <summary>
    /// Unlike BackBtn, this handler is not blocked by nextClick.
    /// </summary>
    public void GoSelect()
    {
        Time.timeScale = 1.0f;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Select");
    }

    /// <summary>
    /// This is guarded by nextClick and resets the time scale before loading the Title scene.
    /// </summary>
    public void GoTitle()
    {
        if (nextClick)
        {
            return;
        }

        nextClick = true;

        Time.timeScale = 1.0f;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
    }


    void Awake()
    {
        // The coin label stays hidden until Init turns it on for single and collabo modes.
        nowCoinCountLabel.gameObject.SetActive(false);       
        winCount = 0;
        npcLv = 0;
        // The opponent is picked before SetBg, so SetBg's check on player2Sausage sees this bout's
        // opponent. With winCount at 0 the first bout is never a boss.
        NpcRandomSelect();
        SetBg(CommonConst.BG_DATA_LIST[UnityEngine.Random.Range(0, CommonConst.BG_DATA_LIST.Length)]);
        Init();
    }

    //一人プレイの場合
    private void NpcRandomSelect()
    {
        // Only single mode picks an opponent here. Other modes keep whatever
        // GameMain.player2Sausage already holds.
        if(GameMain.playMode == PlayMode.SINGLE_MODE)
        {
            List<SausageData> randomSelectSausage = new List<SausageData>();
            //ボスの場合
            if ((winCount + 1) % 5 == 0)
            {
                isBoss = true;
                for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
                {
                    if (CommonConst.SAUSAGE_DATA_LIST[i].Rare == CommonConst.Rare.Legendary)
                    {
                        if (CommonConst.SAUSAGE_DATA_LIST[i].ShowType == 1)
                        {
                            randomSelectSausage.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
                        }
                    }
                }

                //コラボソーセージとの対戦時はブラックドッグが出現する
                if (GameMain.player1Sausage == 36)
                {
                    randomSelectSausage.Add(CommonConst.SAUSAGE_DATA_LIST[37]);
                }

            }//ザコキャラの場合
            else
            {
                isBoss = false;
                for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
                {
                    // Regular opponents are every entry below Legendary rarity with ShowType 1.
                    if (CommonConst.SAUSAGE_DATA_LIST[i].Rare < CommonConst.Rare.Legendary)
                    {
                        if (CommonConst.SAUSAGE_DATA_LIST[i].ShowType == 1)
                        {
                            randomSelectSausage.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
                        }
                    }
                }
            }            
            // No is one-based, so subtracting 1 gives the list index. The pool must not be empty
            // for this pick to succeed.
            GameMain.player2Sausage = randomSelectSausage[UnityEngine.Random.Range(0, randomSelectSausage.Count)].No - 1;

            //NPCのレベルは5で1上昇
            npcLv = Mathf.FloorToInt(winCount / 5);

            //NPCのレベルはUpdateCountに応じてスキルレベルの最大値を制御する
            if(npcLv > CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].UpdateCount)
            {
                npcLv = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].UpdateCount;
            }

            ShowDebugLog("NpcのLvは" + npcLv);
        }     
    }

    //グループ内BG変更
    private void ChangeGroupBg()
    {
        // If sausage index 36 is on either side, the background stays as it is between bouts.
        if (GameMain.player1Sausage == 36 ||
            GameMain.player2Sausage == 36)
        {
            return;
        }
        int nowGroupId = nowBgData.GroupId;

        List<BgData> sameGroup = new List<BgData>();

        // A boss bout draws from the boss background list. Otherwise the next background is drawn
        // from every entry sharing the stored background's GroupId.
        if ((winCount + 1) % 5 == 0)
        {
            SetBg(CommonConst.BG_DATA_BOSS_LIST[UnityEngine.Random.Range(0,CommonConst.BG_DATA_BOSS_LIST.Length)]);
        }
        else
        {
            for (int i = 0; i < CommonConst.BG_DATA_LIST.Length; i++)
            {
                if (CommonConst.BG_DATA_LIST[i].GroupId == nowGroupId)
                {
                    sameGroup.Add(CommonConst.BG_DATA_LIST[i]);
                }
            }

            // This needs at least one entry in BG_DATA_LIST with the stored GroupId.
            SetBg(sameGroup[UnityEngine.Random.Range(0,sameGroup.Count)]);
        }
    }

    protected void SetBg(BgData bgData)
    {
        //コラボソーセージとの対戦時は背景を通常のものに戻す
        if (GameMain.player1Sausage == 36 ||
            GameMain.player2Sausage == 36)
        {
            bgData = CommonConst.COLLABO_BG;
            nowBgData = bgData;
            floor.SetActive(true);
        }
        else if(bgData.GroupId != 7)
        {
            nowBgData = bgData;
        }
        
        // The sprite and BGM always come from bgData, even when nowBgData was not updated.
        bgSprite.spriteName = bgData.Name;
        ManagerBase<SoundManager>.Instance.PlayBgm(bgData.Bgm);

        // Only the light whose index equals bgData.Time is turned on. A Time value outside the
        // list turns every light off.
        for (int i = 0; i < lightList.Length; i++)
        {
            if(i == bgData.Time)
            {                
                lightList[i].SetActive(true);
            }
            else
            {
                lightList[i].SetActive(false);
            }

        }
    }

    private void UpdateBossGauge()
    {
        // The gauge fills in quarters and empties on each multiple of five. For example, winCount
        // 3 gives 0.75, 4 gives 1.0 just before the boss, and 5 gives 0.
        if(winCount % 5 == 0)
        {
            bossGauge.fillAmount = 0;
        }
        else
        {
            bossGauge.fillAmount = (winCount % 5) / 4.0f;
        }
        
    }

    public override void Init()
    {
        // The boss BGM is chosen by isBoss, which NpcRandomSelect set. Otherwise the stored
        // background's BGM plays.
        if (isBoss)
        {
            ManagerBase<SoundManager>.Instance.PlayBgm("Massacre at the Abyss (Battle)");
        }
        else
        {
            ManagerBase<SoundManager>.Instance.PlayBgm(nowBgData.Bgm);
        }

        //一人プレイのみ
        if(GameMain.playMode == PlayMode.SINGLE_MODE || 
            GameMain.playMode == PlayMode.COLLABO_MODE)
        {
            // Single and collabo modes share the win counter, the coin display and the boss gauge.
            // Battle mode shows both tutorials and the back button instead.
            tutorial1p.SetActive(true);
            winCountLabel.text = winCount + CommonFunc.GetLocalizeText("Wins");          
            nowCoinCountLabel.gameObject.SetActive(true);
            nowCoinCountLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
            backBtn.SetActive(false);
            bossGaugeObj.SetActive(true);           
            UpdateBossGauge();
           
        }
        else if(GameMain.playMode == PlayMode.BATTLE_MODE)
        {
            tutorial1p.SetActive(true);
            tutorial2p.SetActive(true);
            bossGaugeObj.SetActive(false);           
            backBtn.SetActive(true);         
        }

        // The camera and every result panel are reset before the state goes to WAIT, which the
        // setter passes through with no side effects.
        mainCamera.transform.position = defaultMainCameraPos;
        bossReadyObj.SetActive(false);
        readyObj.SetActive(false);        
        gameWinObj.SetActive(false);
        gameLoseObj.SetActive(false);
        gameOverObj.SetActive(false);
        gameState = GameState.WAIT;

        // Each bout runs at a time scale of 1.3, and every scene change first sets it back to 1.
        Time.timeScale = 1.3f;
        //プレイヤー名の設定
        player1NameLabel.text = CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].Name;
        player2NameLabel.text = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Name;
        player1KindLabel.text = CommonFunc.GetLocalizeText("Player1");

        if ((GameMain.playMode == PlayMode.SINGLE_MODE || GameMain.playMode == PlayMode.COLLABO_MODE))
        {
            player2KindLabel.text = CommonFunc.GetLocalizeText("CPU");
        }
        else
        {
            player2KindLabel.text = CommonFunc.GetLocalizeText("Player2");
        }

        // Player 2's HP is overwritten only after SetSausage, so a value saved by RecoverLife is
        // the one that counts.
        player1InputManager.SetSausage();
        player2InputManager.SetSausage();

        //勝利時にHPを回復できる仕様によってコンティニュー時にHPを維持する
        if (prevNpcHp != 0)
        {
            player2InputManager.Hp = prevNpcHp;
            prevNpcHp = 0;
        }

        UpdatePower();
        UpdateHp();
        // The trailing HP values start equal to the current HP, so the secondary bars do not drain
        // at the start of a bout.
        player1PrevHp = player1InputManager.Hp;
        player2PrevHp = player2InputManager.Hp;
        player1HpGauge2.fillAmount = (player1PrevHp / player1InputManager.MaxHp);
        player2HpGauge2.fillAmount = (player2PrevHp / player2InputManager.MaxHp);

        //育成モードのレベルラベルを表示
        if(GameMain.gameMode == GameMode.UPDATE && 
            GameMain.playMode != PlayMode.COLLABO_MODE && player1InputManager.ShowType == 1)
        {
            // A saved level is stored from zero, so one is added for display. For example, a
            // stored level of 2 shows Lv3. A single-mode NPC shows npcLv + 1 in the same way.
            player1NameLabel.text += "  [FF3333]Lv" + (ManagerBase<PlayerData>.Instance.GetSausageLevel(player1InputManager.SausageNo) + 1);
        }

        if (GameMain.playMode == PlayMode.BATTLE_MODE &&
            GameMain.gameMode == GameMode.UPDATE && player2InputManager.ShowType == 1)
        {
            player2NameLabel.text += "  [FF3333]Lv" + (ManagerBase<PlayerData>.Instance.GetSausageLevel(player2InputManager.SausageNo) + 1);
        }

        if (GameMain.playMode == PlayMode.SINGLE_MODE &&
            GameMain.gameMode == GameMode.UPDATE && player2InputManager.ShowType == 1)
        {
            player2NameLabel.text += "  [FF3333]Lv" + (npcLv + 1);
        }


        //初期化前の処理
        if (!isInitFinished) InitFinished();

        //レディーアニメ
        StartCoroutine(ReadyAnim());

        //戦闘をスタート                
        ShowPlayer1Status();
        ShowPlayer2Status();
        ResetDebugLog();
    }

    protected IEnumerator ReadyAnim()
    {
        // The boss panel is shown in place of readyObj, but readyObj's Ready and Fight tweens are
        // still reset and played.
        if (isBoss)
        {
            bossReadyObj.SetActive(true);
        }
        else
        {
            readyObj.SetActive(true);
        }

        readyObj.transform.Find("Ready").GetComponent<TweenScale>().ResetToBeginning();
        readyObj.transform.Find("Ready").GetComponent<TweenAlpha>().ResetToBeginning();
        readyObj.transform.Find("Fight").GetComponent<TweenScale>().ResetToBeginning();

        readyObj.transform.Find("Ready").GetComponent<TweenScale>().PlayForward();
        readyObj.transform.Find("Ready").GetComponent<TweenAlpha>().PlayForward();
        readyObj.transform.Find("Fight").GetComponent<TweenScale>().PlayForward();
        // A boss intro waits 4.5 seconds instead of 2.5 before play starts.
        if (isBoss)
        {
            yield return new WaitForSeconds(4.5f);
        }
        else
        {
            yield return new WaitForSeconds(2.5f);
        }

        bossReadyObj.SetActive(false);
        readyObj.SetActive(false);
        //バトルスタート
        gameState = GameState.PLAY;
        nextClick = false;
        tutorial1p.SetActive(false);
        tutorial2p.SetActive(false);
    }

    /// <summary>
    /// Update calls this every frame. The fill is each player's Power divided by MaxPower.
    /// </summary>
    public void UpdatePower()
    {
        player1PowerGauge.fillAmount = player1InputManager.Power / player1InputManager.MaxPower;
        player2PowerGauge.fillAmount = player2InputManager.Power / player2InputManager.MaxPower;

        //Powerがマックスの場合はゲージを光らせる
        if (player1InputManager.Power == player1InputManager.MaxPower && !player1PowerGauge.GetComponent<TweenColor>().enabled)
        {            
            player1PowerGauge.GetComponent<TweenColor>().enabled = true;
            player1PowerGauge.GetComponent<TweenColor>().PlayForward();            
        }
        else if(player1InputManager.Power != player1InputManager.MaxPower)
        {            
            player1PowerGauge.GetComponent<TweenColor>().enabled = false;
            player1PowerGauge.GetComponent<UISprite>().color = POWER_DEFAULT_COLOR;
        }

        if (player2InputManager.Power == player2InputManager.MaxPower && !player2PowerGauge.GetComponent<TweenColor>().enabled)
        {          
            player2PowerGauge.GetComponent<TweenColor>().enabled = true;
            player2PowerGauge.GetComponent<TweenColor>().PlayForward();
        }
        else if(player2InputManager.Power != player2InputManager.MaxPower)
        {          
            player2PowerGauge.GetComponent<TweenColor>().enabled = false;
            player2PowerGauge.GetComponent<UISprite>().color = POWER_DEFAULT_COLOR;
        }

    }

    /// <summary>
    /// The bar uses the life_02 sprite at full HP and life_03 at any other value, and its fill is
    /// Hp divided by MaxHp.
    /// </summary>
    public void UpdateHp()
    {
        if (player1InputManager.Hp == player1InputManager.MaxHp)
        {
            player1HpGauge.spriteName = "life_02";
        }
        else
        {
            player1HpGauge.spriteName = "life_03";
        }

        if (player2InputManager.Hp == player2InputManager.MaxHp)
        {
            player2HpGauge.spriteName = "life_02";
        }
        else
        {
            player2HpGauge.spriteName = "life_03";
        }

        player1HpGauge.fillAmount = (player1InputManager.Hp / player1InputManager.MaxHp);
        player2HpGauge.fillAmount = (player2InputManager.Hp / player2InputManager.MaxHp);
    }

    public void ShareScore()
    {
        CommonFunc.ShareScore(WinCount);
    }

    public override void InitFinished()
    {
        isInitFinished = true;
        Debug.Log("Initialized GameManager");
    }

    /// <summary>
    /// The debug keys work only during PLAY. E sets player 2's HP to 1, U sets player 1's HP to 1,
    /// R forces the first background, W adds a win, and S toggles the debug labels.
    /// </summary>
    public void Update()
    {
        //デバッグ
        //1P勝利
        if (Input.GetKeyUp(KeyCode.E) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            player2InputManager.Hp = 1;
        }//2P勝利
        else if (Input.GetKeyUp(KeyCode.U) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            player1InputManager.Hp = 1;
        }//ここからの背景変更
        else if (Input.GetKeyUp(KeyCode.R) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            SetBg(CommonConst.BG_DATA_LIST[0]);
        }//WinCount＋
        else if (Input.GetKeyUp(KeyCode.W) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            winCount++;
        }//Debugの表示
        else if (Input.GetKeyUp(KeyCode.S) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            ShowDebug();
        }

        //HPバーの更新
        if (gameState != GameState.WAIT)
        {
            UpdateHp();
            UpdatePower();
       
            //1P
            if (player1InputManager.Hp != player1PrevHp)
            {
                // The trailing bar drops 20 HP per second of scaled time, which is 26 per real
                // second at a time scale of 1.3. For example, when HP falls from 100 to 60, the
                // strip takes 2 seconds of game time to catch up.
                player1PrevHp -= 20.0f * Time.deltaTime;
                //減り終わったら同じにする
                if (player1PrevHp < player1InputManager.Hp)
                {
                    player1PrevHp = player1InputManager.Hp;
                }

                player1HpGauge2.fillAmount = (player1PrevHp / player1InputManager.MaxHp);
            }
           
            //2P
            if (player2InputManager.Hp != player2PrevHp)
            {
                player2PrevHp -= 20.0f * Time.deltaTime;
                //減り終わったら同じにする
                if (player2PrevHp < player2InputManager.Hp)
                {
                    player2PrevHp = player2InputManager.Hp;
                }
                player2HpGauge2.fillAmount = (player2PrevHp / player2InputManager.MaxHp);
            }
        }
        
    }

    /// <summary>
    /// This plays a click sound and opens the platform leaderboard through RankingUtility.
    /// </summary>
    public void RederBordBtnClick()
    {
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");
        RankingUtility.ShowLeaderboardUI();
        Debug.LogWarning("リーダーボード");

    }

    public void OpenAppStore()
    {
        Application.OpenURL("http://store.example/app");
    }


    public void ShowDebug()
    {
        // All three debug labels are toggled together, based on whether debugLabel is currently
        // shown.
        if (debugLabel.gameObject.activeSelf)
        {
            debugLabel.gameObject.SetActive(false);
            player1StatusLabel.gameObject.SetActive(false);
            player2StatusLabel.gameObject.SetActive(false);
        }
        else
        {
            debugLabel.gameObject.SetActive(true);
            player1StatusLabel.gameObject.SetActive(true);
            player2StatusLabel.gameObject.SetActive(true);
        }
    }

    public void ResetDebugLog()
    {     
        debugLabel.text = string.Empty;
    }

    /// <summary>
    /// Lines are added only in debug builds, and ResetDebugLog at the end of Init clears them. The
    /// NPC level message from NpcRandomSelect is written before that clear.
    /// </summary>
    public void ShowDebugLog(string str)
    {
        if (Debug.isDebugBuild)
        {
            debugLabel.text += str + "\n";
        }
    }

    /// <summary>
    /// Only debug builds show this. SausageNo is one-based, so 1 is subtracted to index
    /// SAUSAGE_DATA_LIST.
    /// </summary>
    public void ShowPlayer1Status()
    {
        if (Debug.isDebugBuild)
        {
            int lv = ManagerBase<PlayerData>.Instance.GetSausageLevel(player1InputManager.SausageNo);
            player1StatusLabel.text = "ソーセージレベル" + lv + "\n"; 
            player1StatusLabel.text += "Hp" + player1InputManager.Hp + "\n";
            player1StatusLabel.text += "攻撃力" + player1InputManager.Attack + "\n";
            player1StatusLabel.text += "チャージ速度" + player1InputManager.PowerChargeSpeed + "\n";
            player1StatusLabel.text += "スキル" + CommonFunc.GetSkillText(CommonConst.SAUSAGE_DATA_LIST[player1InputManager.SausageNo - 1], lv) + "\n";
               
        }       
    }

    public void ShowPlayer2Status()
    {
        if (Debug.isDebugBuild)
        {           
            int lv = 0;
            // In single mode the level shown is npcLv, and the other modes read the saved level of
            // player 2's sausage.
            if (GameMain.playMode == PlayMode.SINGLE_MODE)
            {
                lv = npcLv;
            }
            else
            { 
                lv = ManagerBase<PlayerData>.Instance.GetSausageLevel(player2InputManager.SausageNo);
            }

            player2StatusLabel.text = "ソーセージレベル" + lv + "\n";
            player2StatusLabel.text += "Hp" + player2InputManager.Hp + "\n";
            player2StatusLabel.text += "攻撃力" + player2InputManager.Attack + "\n";
            player2StatusLabel.text += "チャージ速度" + player2InputManager.PowerChargeSpeed + "\n";
            if (GameMain.playMode == PlayMode.SINGLE_MODE)
            {
                // In SINGLE_MODE the NPC's skill text uses npcLv, because it has no saved level.
                // SausageNo is 1-based, hence the minus 1.
                player2StatusLabel.text += "スキル" + CommonFunc.GetSkillText(CommonConst.SAUSAGE_DATA_LIST[player2InputManager.SausageNo - 1], npcLv) + "\n";
            }
            else
            {
                // Outside single mode the skill text uses the saved level read above.
                player2StatusLabel.text += "スキル" + CommonFunc.GetSkillText(CommonConst.SAUSAGE_DATA_LIST[player2InputManager.SausageNo - 1], lv) + "\n";              
            }
        }     
    }
}
