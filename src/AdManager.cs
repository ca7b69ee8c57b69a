using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 広告（動画リワード、インタースティシャル、バナー）．動画を見終わったら、頼まれた画面で報酬を渡す．
/// </summary>
public class AdManager : ManagerBase<AdManager> {

	public AdNetwork.RewardAd reward;

	void Awake() {
		Init();
	}

	public override void Init() {
		reward = new AdNetwork.RewardAd();
		reward.onFinished += OnRewardFinished;
		InitFinished();
	}

	public override void InitFinished() {
	}

	public void ShowRewardVideoAd() {
		reward.playMovieReward();
	}

	public void interstitialShow() {
		AdNetwork.Interstitial.Show();
	}

	public void ShowBanner() {
		AdNetwork.Banner.Show();
	}

	public void HideBanner() {
		AdNetwork.Banner.Hide();
	}

	/// <summary>
	/// バトルでは負けた続きから（HPを回復して1秒後に次の Init、NextStage と同じ）、それ以外はコインを渡して画面を更新する．
	/// </summary>
	private void OnRewardFinished() {
		string scene = SceneManager.GetActiveScene().name;
		if(scene == "Battle") {
			BattleManager battleManager = ManagerBase<BattleManager>.Instance;
			battleManager.RecoverLife();
			// Init is called by name one second later; renaming it breaks this without a compile
			// error.
			battleManager.Invoke("Init", 1.0f);
			return;
		}
		// Coins are added first so the refresh below shows the new total.
		PlayerData.Instance.GetMovieCoin();
		if(scene == "BuyGold") {
			ManagerBase<BuyGoldManager>.Instance.UpdateCoin();
			ManagerBase<BuyGoldManager>.Instance.SetBtn();
		} else {
			// Elsewhere, with no TitleManager, the coins are still given.
			TitleManager titleManager = FindObjectOfType<TitleManager>();
			if(titleManager != null) {
				titleManager.UpdateCoin();
				titleManager.SetBtn();
			}
		}
	}
}
