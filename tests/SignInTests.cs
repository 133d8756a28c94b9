/*
 * Checks the daily sign-in that finishing a quiz grants, across restarts and days. NextDay fakes a
 * later day by rewriting today's date in the saved PlayerPrefs.json to yesterday's, optionally
 * replaces the stored signNum, and restarts on that save. QuizAndSignIn runs a quiz to its timed
 * end and then finishes it, which signs in.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SignInTests : Play
{
    static bool Highlighted(int token) => Shown("腰牌" + token + "/选中");

    /// <summary>The save as the player would find it a day later.</summary>
    void NextDay(int? signNum = null)
    {
        string file = Path.Combine(save, "PlayerPrefs.json");
        string yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        string json = File.ReadAllText(file).Replace(DateTime.Now.ToString("yyyy-MM-dd"), yesterday);
        // The match relies on PlayerPrefs writing indented JSON as "key": value with one space,
        // and on signNum being saved as a number.
        if (signNum != null) json = json.Replace("\"signNum\": " + PlayerPrefs.GetInt("signNum"), "\"signNum\": " + signNum);
        File.WriteAllText(file, json);
        Restart();
    }

    static void QuizAndSignIn() => Run("call TheDailyTopic StartTopic", "wait 300", "call TheDailyTopic 完成答题");

    [Fact]
    public void AQuizSignsInOnceADayAndTheNextDayMovesOn()
    {
        Assert.Equal("0", Text("签到次数"));
        Assert.Equal("7", Text("还差几天领大礼包"));
        Assert.True(Highlighted(1));
        Run("click 腰牌4");
        Assert.False(Highlighted(4));
        Assert.True(Highlighted(1));

        QuizAndSignIn();
        Assert.Equal("1", Text("签到次数"));
        Assert.Equal("6", Text("还差几天领大礼包"));
        Assert.Equal("tong", Go("腰牌1").GetComponent<Animator>().LastTrigger);
        Assert.Equal("107a", Go("腰牌1").GetComponent<Image>().sprite.name);
        Assert.True(File.Exists(Path.Combine(save, "GameData.data")));
        // A second finish on the same day leaves the count at one.
        Run("call TheDailyTopic 完成答题");
        Assert.Equal("1", Text("签到次数"));

        Restart();
        Assert.True(Highlighted(1));
        Assert.Equal("107a", Go("腰牌1").GetComponent<Image>().sprite.name);
        Assert.False(Shown("今日是否签到提示物体"));

        NextDay();
        Assert.True(Highlighted(2));
        Assert.False(Highlighted(1));
        Assert.True(Shown("今日是否签到提示物体"));
        QuizAndSignIn();
        Assert.Equal("2", Text("签到次数"));
    }

    [Fact]
    public void AfterSevenSignInsANewDayStartsANewRound()
    {
        QuizAndSignIn();
        // NextDay(7) sets the saved count to seven, so the new day finds a full round.
        NextDay(7);
        Assert.Equal("0", Text("签到次数"));
        Assert.Equal("7", Text("还差几天领大礼包"));
        Assert.Equal("def", Go("腰牌1").GetComponent<Animator>().LastTrigger);
        Assert.True(Highlighted(1));
        Assert.Equal("1", Text("GameManager/抽卡次数"));
    }
}
