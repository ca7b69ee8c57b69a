/*
 * Builds the sausage collection screen. On Awake it reads owned counts per rarity from PlayerData
 * and clones a template cell into a scrolling grid for each listed sausage of every rarity. Each
 * cell gets a spinning model, a rarity badge and a lock state. Each clone is named by its
 * zero-based catalogue index, which SelectSausage parses back and DetailWindowManager uses to find
 * the cell. Update shows the scroll arrows by comparing the grid's x position with bounds computed
 * in Awake. Tapping an owned cell opens the blurred detail window, and tapping a locked legendary
 * whose rarity counts suffice loads the Gacha scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class CollectionManager : MonoBehaviour
{
	public Material rockMaterial;
	public Transform collectionTran;
	public GameObject template;
	public Blur blur;
	public GameObject frontRoot;
	public DetailWindowManager detailWindowManager;

	public RuntimeAnimatorController collectionRotateAnimator;

	public UILabel commonCountLabel;
	public UILabel rareCountLabel;
	public UILabel epicCountLabel;
	public UILabel legendaryCountLabel;

	public GameObject allowLeft;
	public GameObject allowRight;

	public UILabel coinLabel;
	public UISprite bgSprite;

	private float startPos;
	private float endPos;

	private int commonCount;
	private int rareCount;
	private int epicCount;
	private int legendaryCount;

	/// <summary>
	/// Indexed by the zero-based rarity index; ChangeBg picks the highest rarity with any owned
	/// sausage, and SetBg takes the index directly.
	/// </summary>
	private readonly string[] BG_LIST = { "collection_back", "collection_back", "collection_back", "collection_back"};

	/// <summary>
	/// Per-sausage vertical offset added to the model's first child, indexed by sausage No minus
	/// one.
	/// </summary>
	private readonly float[] POSITION_Y = new float[] {
		0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, -0.6f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
	};

	/// <summary>
	/// Per-sausage starting rotation for the turntable tween, indexed by No minus one; the tween
	/// adds 360 to the y component.
	/// </summary>
	private readonly Vector3[] TWEEN_ROTATION = new Vector3[] {
		new Vector3(90, 0, 0), new Vector3(60, 0, 0), new Vector3(60, 0, 0), new Vector3(60, 0, 0), new Vector3(0, 90, -30), new Vector3(60, 0, 0), new Vector3(0, 90, -30), new Vector3(90, 0, 0), new Vector3(0, 90, -30),
		new Vector3(0, 90, -30), new Vector3(0, 90, -30), new Vector3(0, 90, -30), new Vector3(0, 90, -30), new Vector3(0, 90, -30), new Vector3(0, 90, -30), 
		new Vector3(60, 0, 0), new Vector3(0, 90, -30), new Vector3(60, 0, 0), new Vector3(0, 90, -30), new Vector3(0, 90, -30), new Vector3(60, 0, 0), new Vector3(90, 0, 0), new Vector3(0, 90, -30), new Vector3(0, 90, -30), new Vector3(60, 0, 0), new Vector3(60, 0, 0), 
		new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -55), new Vector3(0, -90, -45),
		new Vector3(0, -90, -45), new Vector3(90, 0, -15), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45), new Vector3(0, -90, -45),  new Vector3(0, 90, -45), new Vector3(30, 180, -45), new Vector3(0, 90, -30), new Vector3(0, 90, -45)
	};

	/// <summary>
	/// Counts are read before ShowSausage and ChangeBg because both consult them; the detail window
	/// and blur start hidden.
	/// </summary>
	private void Awake()
	{
		frontRoot.SetActive (false);
		blur.enabled = false;

		commonCount = PlayerData.Instance.GetSausageKindCount (CommonConst.Rare.Common);
		rareCount = PlayerData.Instance.GetSausageKindCount (CommonConst.Rare.Rare);
		epicCount = PlayerData.Instance.GetSausageKindCount (CommonConst.Rare.Epic);
		legendaryCount = PlayerData.Instance.GetSausageKindCount (CommonConst.Rare.Legendary);

		commonCountLabel.text = "x" + commonCount;
		rareCountLabel.text = "x" + rareCount;
		epicCountLabel.text = "x" + epicCount;
		legendaryCountLabel.text = "x" + legendaryCount;

		coinLabel.text = PlayerData.Instance.Coin.ToString ();

		SoundManager.Instance.PlayBgm ("Rise");

		ShowSausage (CommonFunc.GetRareSausageList (CommonConst.Rare.Common));
		ShowSausage (CommonFunc.GetRareSausageList (CommonConst.Rare.Rare));
		ShowSausage (CommonFunc.GetRareSausageList (CommonConst.Rare.Epic));
		ShowSausage (CommonFunc.GetRareSausageList (CommonConst.Rare.Legendary));

		// The grid is laid out after every clone exists, and the template is hidden only
		// afterwards; clones copy the template's active state at Instantiate time, so they stay
		// visible.
		collectionTran.GetComponent<UIGrid> ().Reposition ();
		template.SetActive (false);

		collectionTran.GetComponent<UIScrollView> ().ResetPosition ();

		// The arrow bounds depend on the reset scroll position. With two cells per column and
		// columns 400 units apart, 45 entries give CeilToInt(22.5)=23 columns, so endPos =
		// startPos - 9200 + 400 + panel width; with x=0 and width 1000, startPos=-200 and
		// endPos=-8000.
		startPos = collectionTran.localPosition.x - 200;
		endPos = startPos + Mathf.CeilToInt (CommonConst.SAUSAGE_DATA_LIST.Length / 2f) * -400 + 400;
		endPos += collectionTran.GetComponent<UIPanel> ().width;


		ChangeBg ();
	}

	/// <summary>
	/// Adds one grid cell per entry whose ShowType is 1 and skips the rest. Owned entries show the
	/// plain model; unowned ones are painted with rockMaterial and covered by the Rock overlay.
	/// </summary>
	private void ShowSausage(List<SausageData> sausageList)
	{
		for (int i = 0; i < sausageList.Count; i++) {
			int sausageHaveCount = PlayerData.Instance.GetSausageCount (sausageList [i].No);

			if (sausageList [i].ShowType != 1) {
				continue;
			}

			GameObject templateObj = Instantiate (template);
			// The name is the zero-based index. SelectSausage adds one back, and
			// DetailWindowManager finds the cell by this name.
			templateObj.name = (sausageList [i].No - 1).ToString ();
			templateObj.transform.parent = collectionTran;
			templateObj.transform.localScale = Vector3.one;


			var prefab = Instantiate(Resources.Load (sausageList[i].PrefabName)) as GameObject;
			var armatureObj = prefab.transform.GetChild (0);
			var armatureArmaturePos = armatureObj.transform.localPosition;
			armatureObj.transform.localPosition = new Vector3 (armatureArmaturePos.x, armatureArmaturePos.y + POSITION_Y[(sausageList[i].No - 1)], armatureArmaturePos.z);
			var tween = armatureObj.gameObject.AddComponent<TweenRotation> ();
			// Spins about y: a rotation of (0,90,-30) tweens to (0,450,-30) over 3 seconds and
			// loops.
			var rot = TWEEN_ROTATION[(sausageList[i].No - 1)];
			tween.from = rot;
			tween.to = new Vector3(rot.x, 360f + rot.y, rot.z);
			tween.duration = 3f;
			tween.style = UITweener.Style.Loop;
			tween.PlayForward();

			prefab.transform.parent = templateObj.transform.Find ("Sausage/PlayerSausage");
			prefab.transform.localPosition = new Vector3 (-8f,-3f,0f);
			prefab.transform.localScale = Vector3.one;
			prefab.transform.localEulerAngles = new Vector3 (20,-100,27);

			// Renamed so that the path <index>/Sausage/PlayerSausage/Sausage finds it when
			// DetailWindowManager refreshes a maxed model.
			prefab.name = "Sausage";
			prefab.gameObject.SetActive (true);

			CommonConst.Rare rare = sausageList [i].Rare;
			GameObject rareSprite = templateObj.transform.Find ("RareSprite").gameObject;
			// The rarity's integer value minus one indexes both rarity name tables.
			rareSprite.transform.Find ("RareLabel").GetComponent<UILabel> ().text = CommonFunc.GetLocalizeText (CommonConst.RARE_NAME [(int)rare - 1]);
			GameObject rockObj = templateObj.transform.Find ("Rock").gameObject;

			rareSprite.GetComponent<UISprite> ().spriteName = CommonConst.SPRITE_LARGE_RARE_NAME [(int)rare - 1];
			rareSprite.GetComponent<UISprite> ().MakePixelPerfect ();

			rareSprite.SetActive (true);

			// Entries 33, 40 and 41 get an extra kushi child; DetailWindowManager's indices 32, 39
			// and 40 match these.
			if (sausageList [i].No == 33) {
				prefab.transform.Find ("Americandog/americandog/kushi").gameObject.SetActive (true);
			}

			if (sausageList [i].No == 40) {
				var kushi = Instantiate (Resources.Load ("Prefabs/Kushi")) as GameObject;
				kushi.transform.parent = prefab.transform.Find ("kiritanpo");
				kushi.transform.localScale = Vector3.one;
				kushi.transform.localEulerAngles = Vector3.zero;
				kushi.transform.localPosition = new Vector3 (0, -2, 0);
			}

			if (sausageList [i].No == 41) {
				var kushi = Instantiate (Resources.Load ("Prefabs/Kushi")) as GameObject;
				kushi.transform.parent = prefab.transform.Find ("Potato");
				kushi.transform.localScale = Vector3.one;
				kushi.transform.localEulerAngles = Vector3.zero;
				kushi.transform.localPosition = new Vector3 (0, -2, 0);
			}

			// For an unowned entry, every SkinnedMeshRenderer and MeshRenderer in
			// SausageSetting.mesh gets rockMaterial.
			if (sausageHaveCount == 0) {
				var meshList = prefab.GetComponent<SausageSetting> ().mesh;
				for (int j = 0; j < meshList.Length; j++) {
					if (meshList [j].GetComponent<SkinnedMeshRenderer> () != null) {
						meshList [j].GetComponent<SkinnedMeshRenderer> ().material = rockMaterial;
					}
					if (meshList [j].GetComponent<MeshRenderer> () != null) {
						meshList [j].GetComponent<MeshRenderer> ().material = rockMaterial;
					}
				}

				rockObj.gameObject.SetActive (true);
				// A locked legendary lists how many of each rarity it needs. An NGUI colour tag is
				// prefixed where the owned count falls short. If all four counts are met, the lock
				// is hidden and GetBtn is shown instead.
				if (rare == CommonConst.Rare.Legendary) {
					int needCommon = sausageList [i].NeedCommonCount;
					int needRare = sausageList [i].NeedRareCount;
					int needEpic = sausageList [i].NeedEpicCount;
					int needLegendary = sausageList [i].NeedLegendaryCount;

					bool canGacha = true;

					if (commonCount >= needCommon) {
						rockObj.transform.Find ("Common/CountLabel").GetComponent<UILabel> ().text = needCommon.ToString ();
					} else {
						canGacha = false;
						rockObj.transform.Find ("Common/CountLabel").GetComponent<UILabel> ().text = "[FF6666]" + needCommon.ToString ();
					}

					if (rareCount >= needRare) {
						rockObj.transform.Find ("Rare/CountLabel").GetComponent<UILabel> ().text = needRare.ToString ();
					} else {
						canGacha = false;
						rockObj.transform.Find ("Rare/CountLabel").GetComponent<UILabel> ().text = "[FF6666]" + needRare.ToString ();
					}

					if (epicCount >= needEpic) {
						rockObj.transform.Find ("Epic/CountLabel").GetComponent<UILabel> ().text = needEpic.ToString ();
					} else {
						canGacha = false;
						rockObj.transform.Find ("Epic/CountLabel").GetComponent<UILabel> ().text = "[FF6666]" + needEpic.ToString ();
					}

					if (legendaryCount >= needLegendary) {
						rockObj.transform.Find ("Legendary/CountLabel").GetComponent<UILabel> ().text = needLegendary.ToString ();
					} else {
						canGacha = false;
						rockObj.transform.Find ("Legendary/CountLabel").GetComponent<UILabel> ().text = "[FF6666]" + needLegendary.ToString ();
					}

					if (canGacha) {
						rockObj.gameObject.SetActive (false);
						templateObj.transform.Find ("GetBtn").gameObject.SetActive (true);
					}	
				} else {
					// Other locked rarities show only a lock sprite, with the requirement children
					// hidden.
					rockObj.GetComponent<UISprite> ().spriteName = "lock";
					foreach (Transform child in rockObj.transform) {
						child.gameObject.SetActive (false);
					}
				}
			} else {
				rockObj.SetActive (false);
			}
			// Objects holding a Rigidbody are deactivated in every cell, owned or not, so the
			// display model has no active physics.
			var rigidbodyList = prefab.GetComponentsInChildren<Rigidbody> ();
			for (int j = 0; j < rigidbodyList.Length; j++) {
				rigidbodyList [j].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Picks the highest rarity with at least one owned sausage; with none owned, it uses index 0.
	/// </summary>
	public void ChangeBg()
	{
		if (legendaryCount > 0) {
			bgSprite.spriteName = BG_LIST [3];
		} else if (epicCount > 0) {
			bgSprite.spriteName = BG_LIST [2];
		} else if (rareCount > 0) {
			bgSprite.spriteName = BG_LIST [1];
		} else {
			bgSprite.spriteName = BG_LIST [0];
		}
	}

	/// <summary>
	/// rare is zero-based; DetailWindowManager passes the enum value minus one.
	/// </summary>
	public void SetBg(int rare)
	{
		bgSprite.spriteName = BG_LIST [rare];
	}

	void Start () 
	{
	}

	private void Update()
	{
		// The left arrow shows once the grid has moved left past startPos; the right arrow hides
		// once x drops below endPos.
		if (collectionTran.localPosition.x < startPos) {
			allowLeft.SetActive (true);
		} else {
			allowLeft.SetActive (false);
		}

		if (collectionTran.localPosition.x < endPos) {
			allowRight.SetActive (false);
		} else {
			allowRight.SetActive (true);
		}
	}
		
	#region UI event

	public void GoTitle()
	{
		SoundManager.Instance.PlaySe ("Fire Sound 3");
		SceneManager.LoadScene ("Title");
	}

	/// <summary>
	/// obj.name is the zero-based index set in ShowSausage; PlayerData counts are keyed by that
	/// index plus one.
	/// </summary>
	public void SelectSausage(GameObject obj)
	{
		int No = int.Parse (obj.name);

		if (PlayerData.Instance.GetSausageCount (No + 1) > 0) {
			SoundManager.Instance.PlaySe ("Fire Sound 2");
			blur.enabled = true;
			frontRoot.SetActive (true);

			detailWindowManager.SetData (int.Parse (obj.name));
		} else {
			// Unowned non-legendary cells do nothing. A legendary re-checks the four rarity counts
			// read in Awake and, only if all suffice, stores the index for the Gacha scene and
			// loads it.
			if (CommonConst.SAUSAGE_DATA_LIST [No].Rare == CommonConst.Rare.Legendary) {
				if (PlayerData.Instance.GetSausageCount (No + 1) == 0) {
					//ガチャ発動
					SausageData sausageData = CommonConst.SAUSAGE_DATA_LIST [No];
					int needCommon = sausageData.NeedCommonCount;
					int needRare = sausageData.NeedRareCount;
					int needEpic = sausageData.NeedEpicCount;
					int needLegendary = sausageData.NeedLegendaryCount;
					bool canGacha = true;

					if (commonCount < needCommon) {
						canGacha = false;
					}
					if (rareCount < needRare) {
						canGacha = false;
					}
					if (epicCount < needEpic) {
						canGacha = false;
					}
					if (legendaryCount < needLegendary) {
						canGacha = false;
					}

					if (canGacha) {
						GameMain.sausageGachaGetNo = No;
						SceneManager.LoadScene ("Gacha");
					} else {
						Debug.Log ("条件を満たしていません");
					}
				}
			}
		}
	}

	public void HideDetail()
	{
		SoundManager.Instance.PlaySe ("Fire Sound 2");
		blur.enabled = false;
		frontRoot.SetActive (false);
	}

	public void GoBuyGold()
	{
		// Recorded before the scene change, while GetActiveScene still reports this scene.
		GameMain.prevScene = SceneManager.GetActiveScene ().name;

		SoundManager.Instance.PlaySe ("Fire Sound 2");
		SceneManager.LoadScene ("BuyGold");
	}
	#endregion
}
