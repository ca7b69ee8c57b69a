/*
 * Drives one character entry in a vertically moving selection list. Update scales the sausage
 * model by how far the entry is from world y 0 and, when it comes within 0.2, starts a coroutine
 * that fills in and animates the status panel. Moving back out hides the panel, which also ends
 * the animation loop. SetData must run before the entry reaches the centre, since it sets
 * sausageNo and fills rigidBodyList, both of which Update and the coroutine read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SelectItem : MonoBehaviour
{
	private Transform tran;
	private Transform sausageTran;
	private Transform statusTran;
	private int sausageNo;
	private bool showStatusFlg;
	private Rigidbody[] rigidBodyList;

	private void Awake(){
		tran = transform;
		sausageTran = tran.Find ("Sausage");
		statusTran = tran.Find ("Status");
	}

	/// <summary>
	/// Resets showStatusFlg so the panel opens again the next time this entry reaches the centre,
	/// and removes any rope found under the sausage.
	/// </summary>
	public void SetData(int no){
		sausageNo = no;
		rigidBodyList = sausageTran.GetComponentsInChildren<Rigidbody> ();
		for (int i = 0; i < rigidBodyList.Length; i++) {
		}

		if(sausageTran.GetComponentInChildren<UltimateRope>() != null){
			sausageTran.GetComponentInChildren<UltimateRope>().DeleteRope(false);
		}

		showStatusFlg = false;
	}

	// Update is called once per frame
	void Update () {
		float absPosY = Mathf.Abs (tran.position.y);
		// Scale falls linearly with distance: y 0 gives 1, y 0.5 gives 0.75 and y 2 gives 0.
		sausageTran.localScale = Vector3.one * (1f - absPosY / 2);
		// showStatusFlg makes the panel open once on entering the 0.2 band and close once on
		// leaving it, rather than every frame.
		if (absPosY <= 0.2f && !showStatusFlg) {
			showStatusFlg = true;
			StartCoroutine (ShowPlayerStatusAnim ());
			sausageTran.Find ("PlayerSausage/PlayerSausage").GetComponent<Animator> ().SetBool ("Stop", false);
			for (int i = 0; i < rigidBodyList.Length; i++) {
			}
		}
		if (absPosY > 0.2f && showStatusFlg) {
			statusTran.gameObject.SetActive (false);
			showStatusFlg = false;
			sausageTran.Find ("PlayerSausage/PlayerSausage").GetComponent<Animator> ().SetBool ("Stop", true);
			for (int i = 0; i < rigidBodyList.Length; i++) {
			}
		}
	}

	private IEnumerator ShowPlayerStatusAnim ()
	{
		Transform playerStatusTran = statusTran;
		GameObject playerStatusObj = playerStatusTran.gameObject;
		// With SkillType 0 the skill name and skill text are left blank.
		if(CommonConst.SAUSAGE_DATA_LIST[sausageNo].SkillType == 0){
			playerStatusTran.Find("SkillName").GetComponent<UILabel>().text = string.Empty;
			playerStatusTran.Find ("SkillLabel").GetComponent<UILabel> ().text = string.Empty;
		}else{
			playerStatusTran.Find("SkillName").GetComponent<UILabel>().text = CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST[sausageNo].SausageSkillName);
			int lv = 0;
			// The saved level counts only in the Select or Battle scene in UPDATE mode; otherwise
			// the skill text uses level 0. The level is looked up with sausageNo + 1, while the
			// data list is indexed by sausageNo.
			if(SceneManager.GetActiveScene().name == "Select" || SceneManager.GetActiveScene().name == "Battle"){
				if(GameMain.gameMode == GameMode.UPDATE){
					lv = ManagerBase<PlayerData>.Instance.GetSausageLevel(sausageNo + 1);
				}
			}
			playerStatusTran.Find ("SkillLabel").GetComponent<UILabel> ().text = CommonFunc.GetSkillText (CommonConst.SAUSAGE_DATA_LIST [sausageNo], lv);
		}

		float nowTime = 0f;
		float maxTime = 0.4f;

		// Stats and gauges are only refreshed while the panel is hidden; gauges start empty and
		// the panel is shown one frame later.
		if(!playerStatusObj.activeSelf){
			playerStatusTran.Find ("LifeValue").GetComponent<UILabel> ().text = CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcMaxHp.ToString ();
			playerStatusTran.Find ("SpeedValue").GetComponent<UILabel> ().text = CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcPowerChargeSpeed.ToString ();
			playerStatusTran.Find ("PowerValue").GetComponent<UILabel> ().text = CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcAttack.ToString ();
			playerStatusTran.Find ("Bar").GetComponent<UISprite> ().fillAmount = 0;
			playerStatusTran.Find ("LifeGauge").GetComponent<UISprite> ().fillAmount = 0;
			playerStatusTran.Find ("SpeedGauge").GetComponent<UISprite> ().fillAmount = 0;
			playerStatusTran.Find ("PowerGauge").GetComponent<UISprite> ().fillAmount = 0;
			yield return null;
			playerStatusObj.SetActive (true);
			// Over 0.4 s the gauges grow to stat / 600, / 200 and / 300, so a CalcMaxHp of 300
			// ends at 0.5. The loop stops early if Update hides the panel, and clamping nowTime
			// makes the last frame land exactly on full.
			while (nowTime <= maxTime && playerStatusObj.activeSelf) {
				nowTime += Time.deltaTime;
				if (nowTime > maxTime) {
					nowTime = maxTime;
				}
				playerStatusTran.Find ("Bar").GetComponent<UISprite> ().fillAmount = nowTime / maxTime;
				playerStatusTran.Find ("LifeGauge").GetComponent<UISprite> ().fillAmount = CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcMaxHp / 600f * nowTime / maxTime;
				playerStatusTran.Find ("SpeedGauge").GetComponent<UISprite> ().fillAmount = CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcPowerChargeSpeed /200f * nowTime / maxTime;
				playerStatusTran.Find ("PowerGauge").GetComponent<UISprite> ().fillAmount = CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcAttack / 300f * nowTime / maxTime;
				yield return null;
			}
		}
	}
}
