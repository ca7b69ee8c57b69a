/*
 * Runs the tutorial battle on BattleManager. Awake fixes the two sausages and calls Init, which
 * resets the result panels, labels and HP gauges, speeds time up and starts play. Update switches
 * two on-screen hints by player 1's power until the tutorial is won.
 */
using UnityEngine;

public class TutorialManager : BattleManager {

	public GameObject[] tutorialObjList;
	
	/// <summary>
	/// Sausage indexes 0 and 1 must be set before Init reads them; the coin label hidden here is
	/// shown again by Init.
	/// </summary>
	private void Awake() {
		nowCoinCountLabel.gameObject.SetActive(false);
		winCountLabel.text = string.Empty;
		SoundManager.Instance.PlayBgm("Dungeon Warriors (Menu)");
		GameMain.player1Sausage = 0;
		GameMain.player2Sausage = 1;
		Init();
	}

	public override void Init() {
		nowCoinCountLabel.gameObject.SetActive(true);
		nowCoinCountLabel.text = PlayerData.Instance.Coin.ToString();
		readyObj.SetActive(false);
		gameWinObj.SetActive(false);
		gameLoseObj.SetActive(false);
		gameOverObj.SetActive(false);
		gameState = BattleManager.GameState.WAIT;
		// The global time scale of 1.3 runs the tutorial 30% faster.
		Time.timeScale = 1.3f;
		player1InputManager.SetSausage();
		player2InputManager.SetTutorialLog();
		player1NameLabel.text = CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].Name;
		player2NameLabel.text = CommonConst.TUTORIAL_LOG.Name;
		player1KindLabel.text = CommonFunc.GetLocalizeText("Player1");
		if(GameMain.playMode == PlayMode.SINGLE_MODE) {
			player2KindLabel.text = CommonFunc.GetLocalizeText("CPU");
		} else {
			player2KindLabel.text = CommonFunc.GetLocalizeText("Player2");
		}
		UpdatePower();
		UpdateHp();
		player1PrevHp = player1InputManager.Hp;
		player2PrevHp = player2InputManager.Hp;
		// The second HP gauges start at each side's current HP fraction, matching the previous HP
		// just stored.
		player1HpGauge2.fillAmount = (player1PrevHp / player1InputManager.MaxHp);
		player2HpGauge2.fillAmount = (player2PrevHp / player2InputManager.MaxHp);
		if(!isInitFinished) {
			InitFinished();
		}
		gameState = GameState.PLAY;
	}
	
	private void Update() {
		// BattleManager's per-frame logic runs before the hints are updated.
		base.Update();
		if(gameState != GameState.TUTORIAL_WIN) {
			// At half of MaxPower or more, hint 1 replaces hint 0. Below half, hint 0 returns and
			// its tap animation restarts only on the frame it was hidden, so the tweens are not
			// reset every frame.
			var powerPercent = (player1InputManager.Power / player1InputManager.MaxPower);
			if(powerPercent >= 0.5f) {
				tutorialObjList[0].SetActive(false);
				tutorialObjList[1].SetActive(true);
			} else if(!tutorialObjList[0].activeSelf) {
				tutorialObjList[1].SetActive(false);
				tutorialObjList[0].SetActive(true);
				Tutorial1TapEffectEnd();
			}
		} else {
			tutorialObjList[0].SetActive(false);
			tutorialObjList[1].SetActive(false);
		}
	}

	/// <summary>
	/// Rewinds and replays the Hand and ripple scale tweens and the ripple alpha tweens so the tap
	/// hint animates from its start; a missing child makes Find return null and this throws.
	/// </summary>
	public void Tutorial1TapEffectEnd() {
		tutorialObjList[0].transform.Find("Hand").GetComponent<TweenScale>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Hand").GetComponent<TweenScale>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple").GetComponent<TweenScale>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple").GetComponent<TweenScale>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple").GetComponent<TweenAlpha>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple").GetComponent<TweenAlpha>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple1").GetComponent<TweenScale>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple1").GetComponent<TweenScale>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple1").GetComponent<TweenAlpha>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple1").GetComponent<TweenAlpha>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple2").GetComponent<TweenScale>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple2").GetComponent<TweenScale>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple2").GetComponent<TweenAlpha>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple2").GetComponent<TweenAlpha>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple3").GetComponent<TweenScale>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple3").GetComponent<TweenScale>().PlayForward();
		tutorialObjList[0].transform.Find("Ripple3").GetComponent<TweenAlpha>().ResetToBeginning();
		tutorialObjList[0].transform.Find("Ripple3").GetComponent<TweenAlpha>().PlayForward();
	}
}
