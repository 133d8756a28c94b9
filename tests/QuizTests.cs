/*
 * Plays the daily quiz through host commands and checks the screens, coins and rewards it gives.
 * Asked finds which data line is on screen by matching the shown characters against the
 * TureOrFaleData lines, where a blank cell matches anything. Answer then uses that line's second
 * field to tell whether the left choice is the correct one, picks accordingly, and waits out the
 * feedback.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests : Play
{
    /// <summary>The data line of the idiom on screen: the one whose characters fit the shown ones.</summary>
    static string[] Asked()
    {
        string[] shown = Enumerable.Range(0, 4).Select(i => Text("成语" + i + "/字")).ToArray();
        // Skip(1) drops the first line, and only lines whose first field has four characters are
        // tried. A blank shown cell matches any character, and First throws if no line fits.
        return LoadDate.Load("TureOrFaleData").Skip(1).Where(l => l != "").Select(l => l.Split(','))
            .First(f => f[0].Length == 4 && Enumerable.Range(0, 4).All(i => shown[i] == "" || shown[i] == f[0][i].ToString()));
    }

    /// <summary>Judge true picks the left choice, false the right.</summary>
    static void Answer(bool right)
    {
        bool left = Text("zuoText") == Asked()[1];
        // left == right decides the side: with the correct text on the left, a right answer judges
        // true. A wrong answer flips to the other side, so correct-on-left with right false judges
        // false.
        Run("call TheDailyTopic Judge " + (left == right ? "true" : "false"), "wait 2");
    }

    [Fact]
    public void TwentyOneRightAnswersGiveTheTopReward()
    {
        Run("call TheDailyTopic StartTopic");
        Assert.True(Shown("答题页面"));
        Assert.False(Shown("签到界面"));
        Assert.Single(Enumerable.Range(0, 4), i => Text("成语" + i + "/字") == "");
        Run("wait 1");
        Assert.Equal("4:58", Text("倒计时text"));

        Answer(true);
        Assert.Equal("10", Text("GameManager/金币"));
        Assert.Equal("1", Text("第几题"));
        Assert.True(Go("题目进度条").GetComponent<Slider>().value >= 1);
        for (int i = 1; i < 21; i++) Answer(true);

        Assert.True(Shown("奖励页面"));
        Assert.Equal("jin", Go("奖励页面").GetComponent<Animator>().LastTrigger);
        Assert.Equal("200", Text("奖励父物体/金币"));
        Assert.True(Shown("奖励父物体/抽卡"));
        Assert.Equal("3", Text("奖励父物体/体力"));
        // Twenty-one answers at 10 coins each plus the 200 reward: 410.
        Assert.Equal((21 * 10 + 200).ToString(), Text("GameManager/金币"));
        Assert.Equal("1", Text("GameManager/抽卡次数"));
        Assert.Equal("3", Text("DealPowerManager/体力"));
    }

    [Fact]
    public void AWrongAnswerShowsTheIdiomAndTimeRunningOutGivesTheLeastReward()
    {
        Run("call TheDailyTopic StartTopic");
        string[] asked = Asked();
        Answer(false);
        Assert.True(Shown("答错页面"));
        Assert.Equal(asked[0], string.Concat(Enumerable.Range(0, 4).Select(i => Text("答错页面/字" + i))));
        Assert.Equal(asked[3], Text("答错页面/含义"));

        Run("call TheDailyTopic 继续答题");
        Assert.False(Shown("答错页面"));
        Assert.True(Shown("正在答题页面"));
        Run("wait 300");
        Assert.Equal("tong", Go("奖励页面").GetComponent<Animator>().LastTrigger);
        Assert.Equal("50", Text("奖励父物体/金币"));
        Assert.False(Shown("奖励父物体/体力"));
        Assert.Equal("50", Text("GameManager/金币"));
    }
}
