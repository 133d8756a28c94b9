using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the coins, hints, draws and levels won ("LevelId") in PlayerPrefs and shows them. Start starts the
/// sign-in and the daily quiz.
/// </summary>
public class GameManager : UnitySingleton<GameManager>
{
    public Text 金币text;
    public Text 提示次数text;
    public Text 抽卡次数text;
    public Text 第几关text;

    // A level is in progress; GameLevelMgr clears it on a win.
    public bool isAgaingame;

    public int 提示次数
    {
        get { return PlayerPrefs.GetInt("提示次数"); }
        set
        {
            PlayerPrefs.SetInt("提示次数", value);
            提示次数text.text = value.ToString();
        }
    }

    public int 抽卡次数
    {
        get { return PlayerPrefs.GetInt("抽卡次数"); }
        set
        {
            PlayerPrefs.SetInt("抽卡次数", value);
            抽卡次数text.text = value.ToString();
        }
    }

    private void Start()
    {
        金币text.text = PlayerPrefs.GetInt("Money").ToString();
        提示次数text.text = 提示次数.ToString();
        抽卡次数text.text = 抽卡次数.ToString();
        Update第几关();
        SignInManager.INSTANCE.Init();
        TheDailyTopic.INSTANCE.Init();
    }

    public IEnumerator 携程等待(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    public void AddPlayerPrefs(string key, int n)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + n);
    }

    //显示下一关 LevelId是已通过的关数
    public void Update第几关()
    {
        第几关text.text = "第" + (PlayerPrefs.GetInt("LevelId") + 1) + "关";
    }

    public void AddMoney(int n)
    {
        AddPlayerPrefs("Money", n);
        金币text.text = PlayerPrefs.GetInt("Money").ToString();
    }
}
