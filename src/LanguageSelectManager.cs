/*
 * Builds a scrolling list with one row per supported language and applies the chosen one. Each
 * row's GameObject name is its index, which SelectLanguage parses back to save and apply the
 * language.
 */
using UnityEngine;

public class LanguageSelectManager : MonoBehaviour {

	public Transform scrollTran;
	public GameObject template;

	// Use this for initialization
	void Awake () {
		// The template itself becomes row 0 and clones fill the rest; DISPLAY_LANGUAGE_LIST must
		// line up index for index with LANGUAGE_LIST.
		for (int i = 0; i < CommonConst.LANGUAGE_LIST.Length; i++) {
			GameObject j = null;
			if(i == 0){
				j = template;
			}else{
				j = Instantiate(template);
			}
			j.transform.parent = scrollTran;
			j.transform.localScale = Vector3.one;
			j.name = i.ToString ();
			j.transform.Find("Label").GetComponent<UILabel>().text = CommonConst.DISPLAY_LANGUAGE_LIST[i];
		}
		scrollTran.GetComponent<UIScrollView> ().ResetPosition ();
	}

	public void SelectLanguage(GameObject obj){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		ManagerBase<PlayerData>.Instance.Language = int.Parse (obj.name);
		ManagerBase<AdManager>.Instance.HideBanner ();
		I2.Loc.LocalizationManager.CurrentLanguage = CommonConst.LANGUAGE_LIST [ManagerBase <PlayerData>.Instance.Language];
		// Sends UpdateBtn to UI Root so the settings labels are redrawn in the new language.
		GameObject.Find ("UI Root").SendMessage ("UpdateBtn");
		ManagerBase<AdManager>.Instance.ShowBanner ();
	}

	public void CloseWindow(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 3", 1f, 1);
		gameObject.SetActive (false);
	}
}
