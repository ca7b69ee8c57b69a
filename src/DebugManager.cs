/*
 * Debug-only panel of button handlers that play a sound effect and then change saved player data,
 * step through test music and effects, or jump to the gacha scene with a preset result number.
 * Most handlers call the shared SoundManager and PlayerData singletons through ManagerBase, so
 * their changes act on the live game state. Awake decides whether any of this survives: outside a
 * development build the panel and this component are destroyed, so none of the handlers can be
 * clicked. The two name arrays at the end feed the test buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

/// <summary>
/// For debug purpose
/// </summary>
public class DebugManager : MonoBehaviour {

	public GameObject debugObj;
	public UILabel bgmNameLabel;
	public UILabel seNameLabel;

	/// <summary>
	/// 99 marks that nothing has been played yet, so the first TestBgm or TestSe press starts at
	/// index 0 rather than 1.
	/// </summary>
	private int bgmNo = 99;
	private int seNo = 99;
	/// <summary>
	/// Each press steps to the next BGM name and wraps: with seven names the index goes 99, 0, 1 …
	/// 6, then 7 reaches the length and returns to 0.
	/// </summary>
	public void TestBgm(){
		if(bgmNo == 99){
			bgmNo = 0;
		}else{
			bgmNo++;
			if(bgmNo >= bgmList.Length){
				bgmNo = 0;
			}
		}
		bgmNameLabel.text = bgmList [bgmNo];
		ManagerBase<SoundManager>.Instance.PlayBgm (bgmList [bgmNo]);
	}

	/// <summary>
	/// Same stepping and wrap-around as TestBgm, over seList.
	/// </summary>
	public void TestSe(){
		if(seNo == 99){
			seNo = 0;
		}else{
			seNo++;
			if(seNo >= seList.Length){
				seNo = 0;
			}
		}
		seNameLabel.text = seList [seNo];
		ManagerBase<SoundManager>.Instance.PlaySe (seList [seNo], 1, 1);
	}

	public void PrefsAllClear(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		// Wipes every saved preference, then re-initialises PlayerData so the in-memory values
		// match the emptied storage.
		PlayerPrefs.DeleteAll ();
		ManagerBase<PlayerData>.Instance.Init ();
	}

	public void ResetCoin(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		// Passes the whole current balance to UseCoin instead of writing zero directly.
		ManagerBase<PlayerData>.Instance.UseCoin(ManagerBase<PlayerData>.Instance.Coin);
	}

	public void AddCoin(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		ManagerBase<PlayerData>.Instance.AddCoin(10000);
	}

	public void Tutorial(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		ManagerBase<PlayerData>.Instance.IsTutorial = 1;
	}

	public void GetAllSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		// Adds one of every sausage by its No, whatever its rarity.
		for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
			ManagerBase<PlayerData>.Instance.AddSausage (CommonConst.SAUSAGE_DATA_LIST [i].No);
		}
	}

	public void AddCommonSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		GetSausage (CommonConst.Rare.Common);
	}

	public void AddRareSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		GetSausage (CommonConst.Rare.Rare);
	}

	public void AddEpicSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		GetSausage (CommonConst.Rare.Epic);
	}

	/// <summary>
	/// Collects every sausage of the given rarity and adds one picked at random; the int overload
	/// of Random.Range excludes its upper bound, so with three matches the index is 0, 1 or 2.
	/// </summary>
	private void GetSausage(CommonConst.Rare rare){
		List<SausageData> list = new List<SausageData> ();
		for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
			if(CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare){
				list.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
			}
		}
		SausageData sausage = list [UnityEngine.Random.Range (0, list.Count)];
		ManagerBase<PlayerData>.Instance.AddSausage (sausage.No);
	}

	public void GachaRare(){
		GameMain.sausageGachaGetNo = 14;
		// The static is set before the load so the value is already in place when the Gacha scene
		// starts.
		SceneManager.LoadScene ("Gacha");
	}

	public void GachaEpic(){
		GameMain.sausageGachaGetNo = 20;
		SceneManager.LoadScene ("Gacha");
	}

	public void GachaLegendary(){
		GameMain.sausageGachaGetNo = 25;
		SceneManager.LoadScene ("Gacha");
	}

	/// <summary>
	/// Resets the treasure time.
	/// </summary>
	public void ResetTreasureTime(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		ManagerBase<PlayerData>.Instance.ResetTreasureTime ();
	}

	/// <summary>
	/// Deletes the login bonus.
	/// </summary>
	public void DeleteLoginBonus(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		DateTime nowDate = System.DateTime.Now;
		LoginBonusData loginData = null;
		// Picks the first login bonus whose start and end dates both include the current local
		// time, inclusive at both ends; with none active nothing is deleted.
		for (int i = 0; i < CommonConst.LOGIN_BONUS_LIST.Count; i++) {
			if(CommonConst.LOGIN_BONUS_LIST[i].StartDate <= nowDate && CommonConst.LOGIN_BONUS_LIST[i].EndDate >= nowDate){
				loginData = CommonConst.LOGIN_BONUS_LIST[i];
				break;
			}
		}

		if (loginData != null) {
			ManagerBase<PlayerData>.Instance.DeleteLoginBonus (loginData.Id);
		}
	}

	/// <summary>
	/// Resets the login bonus.
	/// </summary>
	public void ResetLoginBonus(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		DateTime nowDate = System.DateTime.Now;
		LoginBonusData loginData = null;
		for (int i = 0; i < CommonConst.LOGIN_BONUS_LIST.Count; i++) {
			if(CommonConst.LOGIN_BONUS_LIST[i].StartDate <= nowDate && CommonConst.LOGIN_BONUS_LIST[i].EndDate >= nowDate){
				loginData = CommonConst.LOGIN_BONUS_LIST[i];
				break;
			}
		}

		int loginCount = 0;
		string lastDateStr = null;
		string nowDateStr = null;
		if (loginData != null) {
			string data = ManagerBase<PlayerData>.Instance.GetLoginBonus (loginData.Id);
			if(!string.IsNullOrEmpty(data)){
				// The stored value is split on ':'; the first part is parsed as the login count
				// and the second is the last date.
				string[] splitStr = data.Split(":"[0]);
				loginCount = int.Parse (splitStr[0]);
				lastDateStr = splitStr[1];
				nowDateStr = nowDate.ToString ("yyyy/MM/dd");
				// Keeps the count but rewrites the stored last date to a fixed past date.
				ManagerBase<PlayerData>.Instance.SetLoginBonus (loginData.Id, "2000/01/01", loginCount);
			}
		}
	}

	/// <summary>
	/// Sausages all lv reset.
	/// </summary>
	public void SausageAllLvReset(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
			ManagerBase<PlayerData>.Instance.SetSausageLevel (CommonConst.SAUSAGE_DATA_LIST [i].No, 0);
		}
	}

	/// <summary>
	/// Sets all sausage levels to max.
	/// </summary>
	public void SausageAllLvMax(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
			// UpdateCount is written as each sausage's level here, the counterpart of the level-0
			// reset above.
			ManagerBase<PlayerData>.Instance.SetSausageLevel (CommonConst.SAUSAGE_DATA_LIST [i].No, CommonConst.SAUSAGE_DATA_LIST[i].UpdateCount);
		}
	}

	public void ResetCollaboTime(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		ManagerBase<PlayerData>.Instance.ResetCollaboMissionTime();
	}

	public void AddCollaboMissionClearCount(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		ManagerBase<PlayerData>.Instance.CollaboMissionClearCount++;
	}

	public void ResetCollaboMissionCount(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1, 1);
		ManagerBase<PlayerData>.Instance.CollaboMissionClearCount = 0;
	}

	/// <summary>
	/// In a non-development build the debug object and this component are both destroyed, so none
	/// of the handlers above stay reachable; in a development build the object is shown.
	/// </summary>
	void Awake(){
		if(!Debug.isDebugBuild){
			debugObj.SetActive (false);
			Destroy (debugObj);
			Destroy (this);
		}else{
			debugObj.SetActive (true);
		}
	}

	/// <summary>
	/// These strings go as-is to PlayBgm and PlaySe, and their order is the order TestBgm and
	/// TestSe step through; repeated names in seList are simply played again.
	/// </summary>
	string[] bgmList = {"Generic - Armies and Kingdoms (adventure)", "Tavern Lively (LOOP)", "Dungeon Warriors (Menu)", "A Knights Tale", "Hero March", "Rise", "The Evil Emperor"};
	string[] seList = {"Fire Sound 2", "Fire Sound 3", 
		"Axe 1", "Coin 01","Treasure Chest (open)","Coins Bag 3","Hit_09","Axe 1","Hit_01","Sword 3",
		"Male Voice C 2 (attack)", "BLASTER Complex Fire Bright Trigger Charge Noisy Tail (stereo)","Fire04@11","Hit_03",
		"Axe 2","Hit_02","Sword 2","Male Voice C 6 (heavy attack)","BLASTER Complex Fire Robotic Charge Deep Release (stereo)",
		"Fire Sound 2","SwordAttack_01","Event 12","Event 8"};
}
