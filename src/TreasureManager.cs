/*
 * Plays the treasure-chest scene, then decides and credits a coin reward, refreshes the balance,
 * reveals the next-step buttons and logs the amount to Unity Analytics. A login-bonus reward is
 * already in the balance, so Awake first shows the balance minus the bonus. The coroutine then
 * sets the bonus to -1 instead of adding coins, and the final refresh shows the full amount.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class TreasureManager : MonoBehaviour
{
  public UILabel coinLabel;
  public Animation tresureAnim;
  public Animator cameraAnim;
  public GameObject goGachaBtn;
  public GameObject goTitleBtn;
  public GameObject treasureParticle;
  
  public GameObject coinObj;

  public UILabel getCoinLabel;

  // Use this for initialization
  void Awake()
  {
    coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
    if (GameMain.loginBonuTreasureCoin > 0)
    {
      coinLabel.text = (ManagerBase<PlayerData>.Instance.Coin - GameMain.loginBonuTreasureCoin).ToString();
    }
  }

  // Use this for initialization
  void Start()
  {
    StartCoroutine(TreasureOpenAnim());
  }

  IEnumerator TreasureOpenAnim()
  {
    int getCoinValue = 0;

    if (ManagerBase<PlayerData>.Instance.IsTutorial == 1)
    {
      // The tutorial tops up only players below 300 coins. Example: 120 coins receive 300, for 420
      // in total. At 300 or more they receive 0.
      if (ManagerBase<PlayerData>.Instance.Coin < 300)
      {
        getCoinValue = 300;
      }
      else
      {
        getCoinValue = 0;
      }
    }
    else if (GameMain.loginBonuTreasureCoin > 0)
    {
      getCoinValue = GameMain.loginBonuTreasureCoin;
    }
    else
    {
      // The int overload of Random.Range excludes its upper bound, so the +1 makes 300 possible,
      // giving 100 to 300 inclusive.
      getCoinValue = UnityEngine.Random.Range(100, 300 + 1);
    }

    getCoinLabel.text = "+" + getCoinValue;

    ManagerBase<SoundManager>.Instance.StopBgm();
    ManagerBase<SoundManager>.Instance.PlaySe("Treasure Chest (open)", 1f, 1f);

    yield return new WaitForSeconds(0.5f);

    tresureAnim["box_open"].speed = 1.5f;
    tresureAnim.Play("box_open");
    cameraAnim.SetTrigger("TreasureOpen");
    treasureParticle.SetActive(true);

    yield return new WaitForSeconds(1.5f);

    //コインを増やす
    ManagerBase<SoundManager>.Instance.PlaySe("Coins Bag 3", 1f, 1f);

    if (GameMain.loginBonuTreasureCoin > 0)
    {
      GameMain.loginBonuTreasureCoin = -1;
    }
    else
    {
      ManagerBase<PlayerData>.Instance.AddCoin(getCoinValue);
      ManagerBase<PlayerData>.Instance.GetCoinTreasure();
    }

    yield return new WaitForSeconds(1f);

    coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();

    // The gacha button appears only at 300 coins or more. Its Hand pointer stays visible only
    // during the tutorial.
    if (ManagerBase<PlayerData>.Instance.Coin >= 300)
    {
      if (ManagerBase<PlayerData>.Instance.IsTutorial != 1)
      {
        goGachaBtn.transform.Find("Hand").gameObject.SetActive(false);
      }
      goGachaBtn.SetActive(true);
    }
    // During the tutorial the title button stays hidden, which leaves gacha as the only way
    // forward.
    if (ManagerBase<PlayerData>.Instance.IsTutorial != 1)
    {
      goTitleBtn.SetActive(true);
    }



    Analytics.CustomEvent("Collect Coins", new Dictionary<string, object> {
                            { "coins", getCoinValue }
                                });


  }

  public void GoTitle()
  {
    ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
    UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
  }

  public void GoGacha()
  {
    ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
    UnityEngine.SceneManagement.SceneManager.LoadScene("Gacha");
  }

  // Update is called once per frame
  void Update()
  {

  }
}
