using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rewards: the level-won board with its idioms, coins and defence award, and the daily quiz's reward.
/// </summary>
public class AwardManager : UnitySingleton<AwardManager>
{
    [Tooltip("每关的防御奖励")]
    public List<Award> 防御奖励集合;

    public GameObject 胜利页面;
    public WinIdiomTotip 胜利成语;
    public Text 胜利金币;
    public SetDefenseShowData 防御展示;

    public void test()
    {
        foreach (var award in 防御奖励集合)
        {
            Debug.Log(award.Name + " " + award.Npc_sprite);
        }
    }

    /// <summary>
    /// Shows the board of the level just won (LevelId is already counted): its idioms with their meanings, its
    /// coins, and its defence award, the last one for levels past the end of the list.
    /// </summary>
    public void ShowNpcShowBoard(List<Idiom> idioms, string[] 含义, int 金币)
    {
        胜利页面.SetActive(true);
        胜利成语.SetIdiom(idioms, 含义);
        胜利金币.text = 金币.ToString();
        GameManager.INSTANCE.AddMoney(金币);
        int levelId = PlayerPrefs.GetInt("LevelId");
        防御展示.SetData(防御奖励集合[Math.Min(levelId, 防御奖励集合.Count) - 1]);
    }

    /// <summary>
    /// Fills the reward items under parent: the coins with the amount, one item per flag, and the power with
    /// its count when there is any. Adds the coins.
    /// </summary>
    public void 设置奖励提示(Transform parent, int currency, bool b1, bool b2, bool b3, int power)
    {
        parent.GetChild(0).GetComponent<Text>().text = currency.ToString();
        parent.GetChild(1).gameObject.SetActive(b1);
        parent.GetChild(2).gameObject.SetActive(b2);
        parent.GetChild(3).gameObject.SetActive(b3);
        parent.GetChild(4).gameObject.SetActive(power > 0);
        parent.GetChild(4).GetComponent<Text>().text = power.ToString();
        GameManager.INSTANCE.AddMoney(currency);
    }
}
