/*
 * Runs the coin shop screen: it shows the player's coin balance, fills the price labels from the
 * store's product list, and greys out the free reward-video button whenever a movie cooldown is
 * pending, the tutorial is active or no reward ad is ready. Button object names are parsed as item
 * numbers. Item 0 is the free entry, and items 1 and up are sent to PurchaseManager as product
 * index itemNo - 1. AddCoin credits the coin amount for an item and refreshes the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyGoldManager : ManagerBase<BuyGoldManager>
{
  public UILabel coinLabel;
  public UISprite gold1000;
  public UILabel[] goldLabels;

  public class CoinData
  {
    public int money;
    public int coin;

    public CoinData(int money, int coin)
    {
      this.money = money;
      this.coin = coin;
    }
  }

  /// <summary>
  /// Keyed by shop item number 1 to 5, each entry pairing a price with a coin amount. A number that
  /// is not a key throws KeyNotFoundException. Example: itemNo 3 maps to 20000 coins here and to
  /// store product index 2.
  /// </summary>
  Dictionary<int, CoinData> coinList;

  public BuyGoldManager()
  {
    coinList = new Dictionary<int, CoinData>();
    coinList.Add(1, new CoinData(120, 1000));
    coinList.Add(2, new CoinData(600, 7000));
    coinList.Add(3, new CoinData(1200, 20000));
    coinList.Add(4, new CoinData(2400, 50000));
    coinList.Add(5, new CoinData(6000, 150000));
  }

  public override void Init()
  {
  }

  public override void InitFinished()
  {
  }
  public void Update()
  {
    // This is checked every frame, so the button turns back on once the cooldown ends or an ad
    // loads. SetBtn only greys it out.
    if (ManagerBase<PlayerData>.Instance.GetNextMovieTime() > 0 ||
      ManagerBase<PlayerData>.Instance.IsTutorial == 1 ||
      ManagerBase<AdManager>.Instance.reward.isPreparedMovieReward() == false)
    {
      gold1000.gameObject.GetComponent<BoxCollider>().enabled = false;
      gold1000.GetComponent<UISprite>().spriteName = "coin01_gray";
    }
    else
    {
      gold1000.gameObject.GetComponent<BoxCollider>().enabled = true;
      gold1000.GetComponent<UISprite>().spriteName = "sell_01";
    }
  }

  public void UpdateCoin()
  {
    coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
  }

  // Use this for initialization
  void Awake()
  {
    // Multi-touch is off while this screen is open. BackBtnClick turns it back on before leaving.
    Input.multiTouchEnabled = false;
    coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
  }

  void Start()
  {
    SetBtn();
  }

  public void OnClickItem( GameObject obj )
  {
    // int.Parse throws FormatException if the clicked object's name is not an integer.
    int itemNo = int.Parse(obj.name);
  
    if (itemNo == 0)
    {
      //動画を見る
      Debug.LogWarning("無料");
    }
    else
    {
      Debug.LogWarning(coinList[itemNo].money + " : " + coinList[itemNo].coin);
      ManagerBase<PurchaseManager>.Instance.BuyConsumable(itemNo - 1);

    }
  }

  public void AddCoin(int itemNo)
  {
    ManagerBase<PlayerData>.Instance.AddCoin(coinList[itemNo].coin);
    coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
  }

  public void BackBtnClick()
  {
    Input.multiTouchEnabled = true;
    ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3", 1f, 1f);
    UnityEngine.SceneManagement.SceneManager.LoadScene(GameMain.prevScene);
  }

  public void PlayMovie()
  {
    ManagerBase<AdManager>.Instance.ShowRewardVideoAd();
  }

  public void SetBtn()
  {
    if (ManagerBase<PlayerData>.Instance.GetNextMovieTime() > 0 ||
      ManagerBase<PlayerData>.Instance.IsTutorial == 1 ||
      ManagerBase<AdManager>.Instance.reward.isPreparedMovieReward() == false)
    {
      gold1000.gameObject.GetComponent<BoxCollider>().enabled = false;
      gold1000.GetComponent<UISprite>().spriteName = "coin01_gray";
    }

    // The i-th label gets the i-th store product's localized price, so goldLabels must be ordered
    // the same as the store products.
    for(int i = 0; i < goldLabels.Length; ++i)
    {
      goldLabels[i].text
        = PurchaseManager.m_StoreController.products.all[i].metadata.localizedPriceString;
    }
  }

  public void PurchaseCoins(GameObject obj)
  {
    int itemNo = int.Parse(obj.name);
    
    if(itemNo > 0)
    {
      //お金の購入が 0 の キャラクターの IAP Id は1などなので注意（int型は0から順番）
      ManagerBase<PurchaseManager>.Instance.BuyConsumable(itemNo - 1);
    }
  }
}
