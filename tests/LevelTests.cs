using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    static CheackBut Cell(int i) => Go("playbg/" + i).GetComponent<CheackBut>();

    [Fact]
    public void Level1IsWonThroughTheTrayWithAWrongPickOnTheWay()
    {
        Run("call GameLevelMgr SetLeveData 1");
        Assert.Equal("第1关", Text("leveid_head"));
        var keys = GameLevelMgr.INSTANCE.keyCheackbut.ToList();
        Assert.Equal(keys.Count, Go("selectParent").transform.childCount);
        Assert.Equal("", keys[0].idiom_text.text);
        Assert.False(Cell(0).GetComponent<Image>().enabled);

        // A wrong character shows as wrong; the next pick puts its tray button back, and the new
        // wrong one stays while a chosen cell is filled.
        Pick(keys[3].mycheack.idiomStr);
        Assert.Equal(Color.red, keys[0].idiom_text.color);
        Assert.False(keys[0].isTrue);
        Assert.Equal("tiancicuowu2", Go("SoundManager").GetComponents<AudioSource>()[1].clip.name);
        Pick(keys[1].mycheack.idiomStr);
        Run("click playbg/" + keys[2].gameObject.name);
        Pick(keys[2].mycheack.idiomStr);
        Assert.True(keys[2].isTrue);

        // Its idiom is complete: the cells show finished and four coins fly, counted as they land.
        Run("wait 0.5");
        Assert.Equal(Color.green, keys[2].GetComponent<Image>().color);
        Assert.Equal("0", Text("金币移动终点位置/金币数"));
        Run("wait 1");
        Assert.Equal("4", Text("金币移动终点位置/金币数"));

        // A filled cell of an unfinished idiom is cleared by a click and its tray button shows again.
        Pick(keys[3].mycheack.idiomStr);
        Run("click playbg/" + keys[3].gameObject.name);
        Assert.Equal("", keys[3].idiom_text.text);
        Assert.False(keys[3].isTrue);
        Run("click playbg/" + keys[3].gameObject.name);

        // The search wraps back to the wrong pick, and the right one puts its tray button back.
        foreach (int k in new[] { 3, 4, 0, 1 }) Pick(keys[k].mycheack.idiomStr);
        Assert.True(keys.All(k => k.isTrue));
        Run("wait 1.3");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelId"));
        Run("wait 0.3");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));
        Assert.Equal("16", Text("金币移动终点位置/金币数"));
        Assert.Equal("第2关", Text("GameManager/第几关"));
        Assert.True(Enumerable.Range(0, 81).Select(Cell).Where(c => c.mycheack.cheackEnum != cheackEnum.NULL).All(c => c.isWanCheng));
        Assert.True(Shown("胜利页面"));

        Run("call GameLevelMgr SetLeveData 2");
        Assert.Equal("第2关", Text("leveid_head"));
        Assert.DoesNotContain(GameLevelMgr.INSTANCE.keyCheackbut, k => k.isTrue);
    }

    [Fact]
    public void AHintWithNoneLeftOpensThePurchaseThenAVideoGivesOne()
    {
        Run("call GameLevelMgr SetLeveData 1", "call GameLevelMgr 提示");
        Assert.True(Shown("购买提示页面"));
        Run("call GameLevelMgr 购买提示次数");
        Assert.False(Shown("购买提示页面"));
        Assert.Equal("1", Text("GameManager/提示次数"));

        // A wrong pick in the cell goes back to the tray when the hint fills it.
        CheackBut first = GameLevelMgr.INSTANCE.keyCheackbut[0];
        CheackBut second = GameLevelMgr.INSTANCE.keyCheackbut[1];
        Pick(second.mycheack.idiomStr);
        Run("call GameLevelMgr 提示");
        Assert.Equal(first.mycheack.idiomStr, first.idiom_text.text);
        Assert.True(first.isTrue);
        Assert.Equal(Color.yellow, second.GetComponent<Image>().color);
        Assert.Equal("0", Text("GameManager/提示次数"));
        Pick(second.mycheack.idiomStr);
        Assert.True(second.isTrue);
    }

    [Fact]
    public void CoinsHintsAndLevelAreKeptAcrossAStart()
    {
        WinLevel(1);
        Run("call GameLevelMgr 购买提示次数");
        Restart();
        Assert.Equal("16", Text("GameManager/金币"));
        Assert.Equal("1", Text("GameManager/提示次数"));
        Assert.Equal("第2关", Text("GameManager/第几关"));
    }

    [Fact]
    public void TheWonBoardListsTheIdiomsWithTheirMeaningsAndTheDefenceAward()
    {
        WinLevel(1);
        Transform items = Go("paran").transform;
        Assert.Equal(4, items.childCount);
        Assert.Equal("画蛇添足", items.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.StartsWith("比喻做了多余的事", items.GetChild(0).GetComponent<IdiomExplainBut>().currIdiomExplain.meaning);
        Assert.Equal("16", Text("胜利金币"));

        Run("click paran/1");
        Assert.Contains("画龙点睛", Text("Canvas/TotopText(Clone)"));
        Run("wait 2");
        Assert.Null(Commands.Find("Canvas/TotopText(Clone)"));

        Run("call SetDefenseShowData SetImage");
        Assert.Equal("木栅栏", Text("SetDefenseShowData/name"));
        Assert.Equal("muzhalan", Go("主游戏界面建筑").GetComponent<Image>().sprite.name);
        Assert.Equal("Lv1", Text("SetDefenseShowData/leve"));

        WinLevel(2);
        Assert.Equal(4, Go("paran").transform.childCount);
        Run("call SetDefenseShowData SetImage");
        Assert.Equal("箭楼", Text("SetDefenseShowData/name"));
        Assert.Equal("Lv2", Text("SetDefenseShowData/leve"));
        Assert.Equal("32", Text("GameManager/金币"));
    }
}
