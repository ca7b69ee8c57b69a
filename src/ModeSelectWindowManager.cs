/*
 * Mode-choice window: either mode button stores a GameMode in the static GameMain.gameMode and
 * loads the Select scene, where SelectItem reads that mode to decide whether saved sausage levels
 * apply.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelectWindowManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void CloseBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 3", 1f, 1);
		gameObject.SetActive (false);
	}

	public void LegacyModeBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		GameMain.gameMode = GameMode.NORMAL;
		SceneManager.LoadScene ("Select");
	}

	public void OpenModeBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1);
		GameMain.gameMode = GameMode.UPDATE;
		SceneManager.LoadScene ("Select");
	}

}
