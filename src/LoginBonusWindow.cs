/*
 * Shows a login-bonus calendar and grants the reward for the current day. SetData must run first.
 * It stores the bonus data, the draw date and the count already received, and it fills each day
 * slot with a label, sprite and reward text. GetBtnClick then reads the reward at index getCount
 * and applies it to PlayerData. It records progress as getCount + 1 and loads the CoinTreasure or
 * Gacha scene. Random sausage rewards draw one number from a candidate pool built by rarity.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// ログインボーナスウィンドウクラス
/// </summary>
public class LoginBonusWindow : MonoBehaviour
{
    public UILabel endDayLabel;

    public Transform gridTran;

    // ボーナス項目別オブジェクト
    public Transform[] bonusObjTran;
    // ログインボーナスデータ
    LoginBonusData data;
    // 抽選日時
    string nowDay;
    // 受領人数
    int getCount;

    /// <summary>
    /// パラメータのセット
    /// </summary>
    /// <param name="data"></param>
    public void SetData(LoginBonusData data, string nowDay, int getCount)
    {
        // These values are kept for GetBtnClick, which uses getCount as the index of the day being
        // claimed and passes nowDay to SetLoginBonus.
        this.data = data;
        this.nowDay = nowDay;
        this.getCount = getCount;

        // EndDate is formatted with the localized DateFormat pattern, so the label reads as a
        // tilde followed by the end date.
        endDayLabel.text = "〜" + data.EndDate.ToString(CommonFunc.GetLocalizeText("DateFormat"));

        // Slot i stands for day i + 1 and reads data.Kind[i] and data.Value[i], so those arrays
        // need at least as many entries as bonusObjTran.
        for (int i = 0; i < bonusObjTran.Length; i++)
        {
            // 日付と報酬種類
            bonusObjTran[i].Find("Label").GetComponent<UILabel>().text = (i + 1) + CommonFunc.GetLocalizeText("Day");
            UISprite rewardSprite = bonusObjTran[i].Find("RewardSprite").GetComponent<UISprite>();
            UILabel rewardText = bonusObjTran[i].Find("RewardText").GetComponent<UILabel>();

            // For COIN, Value is the amount shown, and for SAUSAGE the text is hidden as "??". For
            // both rare kinds Value is a 1-based index into SPRITE_RARE_NAME and RARE_NAME, so
            // Value 2 uses entry 1. Any other kind leaves the sprite and text as they were.
            switch (data.Kind[i])
            {
                case LoginBonusType.COIN:
                    rewardSprite.spriteName = "coin";
                    rewardSprite.width = 86;
                    rewardSprite.height = 90;
                    rewardText.text = data.Value[i] + CommonFunc.GetLocalizeText("Coin");
                    break;
                case LoginBonusType.SAUSAGE:
                    rewardSprite.spriteName = "Sausage";
                    rewardSprite.width = 86;
                    rewardSprite.height = 90;
                    rewardText.text = "??";
                    break;
                case LoginBonusType.SAUSAGE_RARE_RANDOM_1:
                    rewardSprite.spriteName = CommonConst.SPRITE_RARE_NAME[data.Value[i] - 1];
                    rewardSprite.width = 90;
                    rewardSprite.height = 90;
                    rewardText.text = CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[data.Value[i] - 1]);
                    break;
                case LoginBonusType.SAUSAGE_RARE_RANDOM_2:
                    rewardSprite.spriteName = CommonConst.SPRITE_RARE_NAME[data.Value[i] - 1];
                    rewardSprite.width = 90;
                    rewardSprite.height = 90;
                    rewardText.text = CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[data.Value[i] - 1]);
                    break;
            }

            // Slots below getCount activate Get, the slot at getCount activates NoGet, and later
            // slots keep their prefab state. With getCount 2, days 1 and 2 show Get and day 3
            // shows NoGet.
            if (i < getCount)
            {
                bonusObjTran[i].Find("Get").gameObject.SetActive(true);
            }
            else if (i == getCount)
            {
                bonusObjTran[i].Find("NoGet").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 決定
    /// </summary>
    public void GetBtnClick()
    {
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1, 1);

        // 該当ボーナスアイテムの付与
        LoginBonusType kind = data.Kind[getCount];
        // The claimed reward is the slot that SetData marked NoGet.
        int value = data.Value[getCount];

        Debug.Log("付与" + nowDay + " : " + getCount + "ログインボーナス" +kind +" : "+ value);
        List<int> list = new List<int>();

        switch (kind)
    {
            case LoginBonusType.COIN:
                // The coin amount is added to the player and also stored on GameMain for the
                // CoinTreasure scene to read.
                GameMain.loginBonuTreasureCoin = value;
                ManagerBase<PlayerData>.Instance.AddCoin(value);
                // Each branch records getCount + 1 for this bonus Id and nowDay before the scene
                // change.
                ManagerBase<PlayerData>.Instance.SetLoginBonus(data.Id, nowDay, getCount + 1);
                UnityEngine.SceneManagement.SceneManager.LoadScene("CoinTreasure");
                break;
            case LoginBonusType.SAUSAGE:
                // For SAUSAGE, Value is the sausage number itself. sausageGachaGetNo stores it
                // 0-based, so number 5 becomes 4, and isLoginBonus is set before Gacha loads.
                ManagerBase<PlayerData>.Instance.AddSausage(value);
                GameMain.sausageGachaGetNo = value - 1;
                GameMain.isLoginBonus = true;
                ManagerBase<PlayerData>.Instance.SetLoginBonus(data.Id, nowDay, getCount + 1);
                UnityEngine.SceneManagement.SceneManager.LoadScene("Gacha");
                break;
            case LoginBonusType.SAUSAGE_RARE_RANDOM_1:
                // Value is cast to a rarity, and one number is drawn uniformly from the pool that
                // GetRareSausageList returns.
                list = GetRareSausageList((CommonConst.Rare)value);
                int rndSausage = list[UnityEngine.Random.Range(0, list.Count)];
                Debug.Log("ソーセージ番号" + rndSausage + "が当たりましたよ");
                ManagerBase<PlayerData>.Instance.AddSausage(rndSausage);
                GameMain.sausageGachaGetNo = rndSausage - 1;
                GameMain.isLoginBonus = true;
                ManagerBase<PlayerData>.Instance.SetLoginBonus(data.Id, nowDay, getCount + 1);
                UnityEngine.SceneManagement.SceneManager.LoadScene("Gacha");
                break;
            case LoginBonusType.SAUSAGE_RARE_RANDOM_2:
                // The candidates here are sausages of this rarity that the player has a count of
                // zero for, with number 26 excluded.
                for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
                {
                    if ((int)CommonConst.SAUSAGE_DATA_LIST[i].Rare == value &&
                        ManagerBase<PlayerData>.Instance.GetSausageCount(CommonConst.SAUSAGE_DATA_LIST[i].No) == 0 &&
                       CommonConst.SAUSAGE_DATA_LIST[i].No != 26)
                    {
                        list.Add(CommonConst.SAUSAGE_DATA_LIST[i].No);
                    }
                }

                // If every matching sausage is already owned, the draw falls back to the general
                // pool for that rarity.
                if (list.Count == 0)
                {
                    list = GetRareSausageList((CommonConst.Rare)value);
                }

                rndSausage = list[UnityEngine.Random.Range(0, list.Count)];
                Debug.Log("ソーセージ番号" + rndSausage + "が当たりましたよ");
                ManagerBase<PlayerData>.Instance.AddSausage(rndSausage);
                GameMain.sausageGachaGetNo = rndSausage - 1;
                GameMain.isLoginBonus = true;
                ManagerBase<PlayerData>.Instance.SetLoginBonus(data.Id, nowDay, getCount + 1);
                UnityEngine.SceneManagement.SceneManager.LoadScene("Gacha");
                break;
        }
    }

    /// <summary>
    /// Builds the drawable sausage numbers for a rarity, and only entries with ShowType 1 are
    /// added. For Legendary, number 26 is always excluded, and numbers above 26 are skipped until
    /// CommonFunc.IsGameClear returns true.
    /// </summary>
    private List<int> GetRareSausageList(CommonConst.Rare rare)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
        {
            if (CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare &&
                rare != CommonConst.Rare.Legendary &&
                CommonConst.SAUSAGE_DATA_LIST[i].ShowType == 1)
            {
                result.Add(CommonConst.SAUSAGE_DATA_LIST[i].No);
            }
            else if (CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare &&
                     rare == CommonConst.Rare.Legendary &&
                     CommonConst.SAUSAGE_DATA_LIST[i].No != 26)
            {
                if (!CommonFunc.IsGameClear() && CommonConst.SAUSAGE_DATA_LIST[i].No >= 26)
                {
                    continue;
                }

                if (CommonConst.SAUSAGE_DATA_LIST[i].ShowType == 1)
                {
                    result.Add(CommonConst.SAUSAGE_DATA_LIST[i].No);
                }
            }
            else
            {
                continue;
            }
            
        }

        // Numbers are returned in SAUSAGE_DATA_LIST order.
        return result;
    }
}
