/*
 * Fills the news window with one instantiated entry per item in NEWS_LIST, and hides it again with
 * a sound on close.
 */
using UnityEngine;
using I2.Loc;

public class NewsWindowManager : MonoBehaviour {

	public GameObject newsPrefab;
	public Transform newsParent;

	// Use this for initialization
	public void Awake () {

		// Walks the list from its last element, so the last entry is created first; message text
		// turns literal backslash-n sequences into real line breaks.
		for (int i = CommonConst.NEWS_LIST.Count - 1; i >= 0; i--) {
			GameObject obj = Instantiate(newsPrefab);
			obj.transform.parent = newsParent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.Find ("Title").GetComponent<UILabel> ().text = CommonConst.NEWS_LIST [i].Day + "  " + CommonConst.NEWS_LIST [i].Title;
			obj.transform.Find ("Message").GetComponent<UILabel> ().text = CommonConst.NEWS_LIST [i].Message.Replace("\\n", "\n");
		}
	}

	void Start () {
	
	}

	/// <summary>
	/// Closes the window.
	/// </summary>
	public void CloseBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 3", 1f, 1);
		gameObject.SetActive (false);
	}
}
