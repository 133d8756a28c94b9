using System;
using UnityEngine;

/// <summary>
/// The daily sign-in record: "signNum" counts the sign-ins of this round of seven, "signData" holds the date of
/// the last one (yyyy-MM-dd).
/// </summary>
public class Jungle_DailyCheck : Singleton<Jungle_DailyCheck>
{
    static string Today
    {
        get { return DateTime.Now.ToString("yyyy-MM-dd"); }
    }

    public int GetSignNum()
    {
        return PlayerPrefs.GetInt("signNum");
    }

    //今天是否已经签到
    public bool IsOneDay()
    {
        return PlayerPrefs.GetString("signData") == Today;
    }

    //签到 一天一次
    public void OnBtnGetRewordClick()
    {
        if (IsOneDay())
        {
            return;
        }

        PlayerPrefs.SetInt("signNum", GetSignNum() + 1);
        PlayerPrefs.SetString("signData", Today);
    }

    //七天签满 重新开始
    public bool NeedClean()
    {
        return GetSignNum() >= 7;
    }
}
