/*
 * Settings screen: shows and toggles the sound and reminder flags stored in PlayerData, opens the
 * language, credit and credit-roll options, and leaves for the title scene or external pages.
 * Awake applies the saved language before writing any label, because every label text comes from
 * the localization lookup. UpdateBtn is public because the language window calls it through
 * SendMessage after a language change.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;

public class SettingManager : MonoBehaviour {

	public UILabel soundLabel;
	public UILabel reminderLabel;
	public UILabel languageLabel;
	public GameObject languageSelectWindow;
	public GameObject creditWindow;
	public GameObject creditRollBtn;

	void Awake(){
		SetLanguage ();
		UpdateBtn ();

		// The credit roll button only appears once the ending's character (No 26, index 25 below) is owned.
		if(ManagerBase<PlayerData>.Instance.GetSausageCount(26) > 0){
			creditRollBtn.SetActive (true);
		}else{
			creditRollBtn.SetActive (false);
		}
	}

	/// <summary>
	/// Sound and IsReminder count as on only when equal to 1; any other value shows Off.
	/// </summary>
	public void UpdateBtn(){
		if (ManagerBase<PlayerData>.Instance.Sound == 1) {
			soundLabel.text = CommonFunc.GetLocalizeText("Sound On");
		} else {
			soundLabel.text = CommonFunc.GetLocalizeText("Sound Off");
		}

		if (ManagerBase<PlayerData>.Instance.IsReminder == 1) {
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder On");
		} else {
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder Off");
		}
	}

	public void ChangeLanguage(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		languageSelectWindow.gameObject.SetActive (true);
	}

	/// <summary>
	/// The saved Language is an index into LANGUAGE_LIST.
	/// </summary>
	private void SetLanguage(){
		I2.Loc.LocalizationManager.CurrentLanguage = CommonConst.LANGUAGE_LIST [ManagerBase <PlayerData>.Instance.Language];
		languageLabel.text = CommonFunc.GetLocalizeText ("Language") + " : " + CommonFunc.GetLocalizeText ("Language Select");
	}

	/// <summary>
	/// Shows the credit.
	/// </summary>
	public void ShowCredit(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		creditWindow.SetActive (true);
	}

	/// <summary>
	/// Shows the credit roll.
	/// </summary>
	public void ShowCreditRoll(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		// Same gacha number and scene as the debug GachaLegendary path, plus isCreditRoll set to
		// true before the load.
		GameMain.sausageGachaGetNo = 25;
		GameMain.isCreditRoll = true;
		SceneManager.LoadScene ("Gacha");
	}

	public void SoundBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);

		// Turning sound off also stops the current BGM; turning it on restarts one fixed BGM by
		// name.
		if (ManagerBase<PlayerData>.Instance.Sound == 1) {
			ManagerBase<PlayerData>.Instance.Sound = 0;
			soundLabel.text = CommonFunc.GetLocalizeText("Sound Off");
			ManagerBase<SoundManager>.Instance.StopBgm ();
		} else {
			ManagerBase<PlayerData>.Instance.Sound = 1;
			soundLabel.text = CommonFunc.GetLocalizeText("Sound On");
			ManagerBase<SoundManager>.Instance.PlayBgm ("Generic - Armies and Kingdoms (adventure)");
		}
	}
	

	public void ReminderBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		if (ManagerBase<PlayerData>.Instance.IsReminder == 1) {
			ManagerBase<PlayerData>.Instance.IsReminder = 0;
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder Off");
		} else {
			ManagerBase<PlayerData>.Instance.IsReminder = 1;
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder On");
		}
	}

	public void BackBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 3", 1f, 1);
		SceneManager.LoadScene ("Title");
	}

	/// <summary>
	/// Both social buttons open an external page through Application.OpenURL after the click sound.
	/// </summary>
	public void TwitterBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		Application.OpenURL("https://twitter.com/examplegame");
	}

	public void FacebookBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		Application.OpenURL("https://www.facebook.com/ExampleGame/");
	}
}
