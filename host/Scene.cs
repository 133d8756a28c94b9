// The game's scene and prefabs, built in code as the editor's scene holds them: each script on its object, every
// field wired as the inspector would. The engine's part only; no game logic here.
using System.Collections.Generic;
using MintAnimation;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Creates the object as a root and sets its active state, then moves it under parent if one is
    /// given. Passing false builds a hidden page.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The text defaults to empty, which Commands.Show leaves out.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image goes on before the script, so the script finds an Image on its own object
    /// (CheackBut colours it). Commands.Click can also test it to decide whether the object is
    /// shown.
    /// </summary>
    static T With<T>(GameObject go) where T : Component
    {
        go.AddComponent<Image>();
        return go.AddComponent<T>();
    }

    public static void Build()
    {
        // Prefabs are built first, so they exist before any script below is added.
        Prefabs();
        Transform canvas = Go("Canvas", null).transform;

        Go("SoundManager", null).AddComponent<SoundManager>();
        Go("SetMusics", null).AddComponent<SetMusics>();
        Go("GameManagerAdv", null).AddComponent<GameManagerAdv>();

        GameManager gm = Go("GameManager", canvas).AddComponent<GameManager>();
        gm.金币text = Label("金币", gm.transform);
        gm.提示次数text = Label("提示次数", gm.transform);
        gm.抽卡次数text = Label("抽卡次数", gm.transform);
        gm.第几关text = Label("第几关", gm.transform);

        DealPowerManager power = Go("DealPowerManager", canvas).AddComponent<DealPowerManager>();
        power.体力text = Label("体力", power.transform);
        GameObject building = Go("主游戏界面建筑", canvas);
        building.AddComponent<Image>();

        // SignIn must run before Quiz, because the quiz keeps the sign-in page it returns.
        GameObject signPage = SignIn(canvas);
        Level(canvas);
        Quiz(canvas, signPage);
        Board(canvas, building);
    }

    static void Prefabs()
    {
        StandIn.Prefab(Go("TotopText", null), "TotopText").AddComponent<Text>();
        GameObject grid = StandIn.Prefab(Go("selectGrid", null), "Prefab/selectGrid");
        // selectGrid carries an Image, a selectBut, and a child label named Text as its
        // idiom_text.
        With<selectBut>(grid).idiom_text = Label("Text", grid.transform);
        StandIn.Prefab(Go("金币", null), "Prefab/金币").AddComponent<Image>();
    }

    static GameObject SignIn(Transform canvas)
    {
        GameObject page = Go("签到界面", canvas);
        SignInManager sign = Go("SignInManager", page.transform).AddComponent<SignInManager>();
        Transform t = sign.transform;
        sign.signInShowGos = new List<SignInShowGo>();
        // Builds seven tokens, 腰牌1 to 腰牌7. Each has a Button, an Animator, an Image, a
        // SignInShowGo, a 天 label reading 第N天, and a 选中 image.
        for (int i = 0; i < 7; i++)
        {
            GameObject token = Go("腰牌" + (i + 1), t);
            token.AddComponent<Button>();
            token.AddComponent<Animator>();
            sign.signInShowGos.Add(With<SignInShowGo>(token));
            Label("天", token.transform, "第" + (i + 1) + "天");
            Go("选中", token.transform).AddComponent<Image>();
        }
        // These texts are fixed, so Show prints each of these objects while it is active.
        sign.今日是否签到提示物体 = Label("今日是否签到提示物体", t, "今日未签到").gameObject;
        sign.金币提示小红点 = Go("金币提示小红点", t);
        sign.金币提示小红点.AddComponent<Image>();
        sign.签到次数 = Label("签到次数", t);
        sign.还差几天领大礼包 = Label("还差几天领大礼包", t);
        sign.totiptest = Label("totiptest", t);
        sign.签到揍笨 = Label("签到揍笨", t, "签到揍笨").gameObject;
        sign.重新邹本 = Label("重新邹本", t, "重新邹本").gameObject;
        sign.无本退朝 = Label("无本退朝", t, "无本退朝").gameObject;
        return page;
    }

    static void Level(Transform canvas)
    {
        GameLevelMgr level = Go("GameLevelMgr", canvas).AddComponent<GameLevelMgr>();
        Transform t = level.transform;
        Transform playbg = Go("playbg", t).transform;
        // Builds 81 cells, named 0 to 80, row-major on a 9x9 grid: x = 100 + column*100 and y =
        // 1500 - row*100. Cell 40 (row 4, column 4) sits at (500, 1100), and rows move down as the
        // index grows.
        for (int i = 0; i < 81; i++)
        {
            GameObject cell = Go(i.ToString(), playbg);
            cell.transform.position = new Vector3(100 + i % 9 * 100, 1500 - i / 9 * 100);
            // Each cell is an Image plus a CheackBut, with a child Text as idiom_text that
            // CheackBut.SetCheackButData fills.
            With<CheackBut>(cell).idiom_text = Label("Text", cell.transform);
            cell.AddComponent<MintAnimationComponent>();
        }
        level.leveid_head = Label("leveid_head", t);
        level.selectParent = Go("selectParent", t).transform;
        level.金币移动终点位置 = Go("金币移动终点位置", t).transform;
        // The coin target sits at (900, 1900), above the board's top row at y 1500.
        level.金币移动终点位置.position = new Vector3(900, 1900);
        Label("金币数", level.金币移动终点位置);
        level.金币父物体 = Go("金币父物体", t).transform;
        level.购买提示页面 = Label("购买提示页面", t, "看视频得提示").transform;
        level.购买提示页面.gameObject.SetActive(false);
        level.color = new Color(0.2f, 0.4f, 1f);
        // 完成特效 is a prefab. CheackBut.完成动效图 instantiates it, sets a trigger on its Animator and
        // destroys it after a second, so it needs the Animator.
        level.完成特效 = StandIn.Prefab(Go("完成特效", null));
        level.完成特效.AddComponent<Image>();
        level.完成特效.AddComponent<Animator>();
    }

    static void Quiz(Transform canvas, GameObject signPage)
    {
        TheDailyTopic quiz = Go("TheDailyTopic", canvas).AddComponent<TheDailyTopic>();
        quiz.签到界面 = signPage;
        // The quiz page starts hidden. Its four sub-pages are its children, and all but 正在答题页面
        // start hidden too.
        quiz.答题页面 = Go("答题页面", quiz.transform, false);
        Transform page = quiz.答题页面.transform;

        quiz.正在答题页面 = Go("正在答题页面", page);
        Transform asking = quiz.正在答题页面.transform;
        quiz.totipIdiom = new Text[4];
        // Builds four slots, one for each of an idiom's four characters. Each slot and its label
        // get a MintAnimationComponent.
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Go("成语" + i, asking);
            slot.AddComponent<MintAnimationComponent>();
            slot.AddComponent<Animator>();
            quiz.totipIdiom[i] = Label("字", slot.transform);
            quiz.totipIdiom[i].gameObject.AddComponent<MintAnimationComponent>();
        }
        quiz.zuoText = Label("zuoText", asking);
        quiz.youtext = Label("youtext", asking);
        quiz.第几题 = Label("第几题", asking);
        quiz.倒计时text = Label("倒计时text", asking);
        quiz.题目进度条 = Go("题目进度条", asking).AddComponent<Slider>();
        quiz.诸葛亮 = Animated("诸葛亮", asking);
        quiz.铜 = Animated("铜", asking);
        quiz.银 = Animated("银", asking);
        quiz.金 = Animated("金", asking);
        quiz.烟花 = Go("烟花", asking, false);
        quiz.烟花.AddComponent<Image>();

        quiz.答错页面 = Go("答错页面", page, false);
        quiz.答错题页面成语文本框 = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            quiz.答错题页面成语文本框[i] = Label("字" + i, quiz.答错页面.transform);
        }
        quiz.答错题页面成语含义 = Label("含义", quiz.答错页面.transform);

        quiz.奖励页面 = Go("奖励页面", page, false);
        quiz.奖励页面.AddComponent<Animator>();
        quiz.奖励父物体 = Go("奖励父物体", quiz.奖励页面.transform);
        Transform items = quiz.奖励父物体.transform;
        // The order of these five children is read by index in AwardManager.设置奖励提示. Child 0 gets
        // the coins, children 1 to 3 follow the three flags, and child 4 shows the power count and
        // is hidden at zero.
        Label("金币", items);
        Label("奖励1", items, "奖励1");
        Label("奖励2", items, "奖励2");
        Label("抽卡", items, "抽卡次数+1");
        Label("体力", items);
        quiz.奖励提示页面 = Go("奖励提示页面", page, false);
    }

    static GameObject Animated(string name, Transform parent)
    {
        GameObject go = Go(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Animator>();
        return go;
    }

    static void Board(Transform canvas, GameObject building)
    {
        // ShowNpcShowBoard picks index Math.Min(LevelId, Count) - 1 from these two entries.
        // LevelId 1 gives 木栅栏, and LevelId 2 or more gives 箭楼.
        AwardManager award = Go("AwardManager", null).AddComponent<AwardManager>();
        award.防御奖励集合 = new List<Award>
        {
            new Award { Name = "木栅栏", Npc_sprite = "muzhalan" },
            new Award { Name = "箭楼", Npc_sprite = "jianlou" }
        };
        award.胜利页面 = Go("胜利页面", canvas, false);
        Transform board = award.胜利页面.transform;
        award.胜利金币 = Label("胜利金币", board);

        award.胜利成语 = Go("WinIdiomTotip", board).AddComponent<WinIdiomTotip>();
        award.胜利成语.paran = Go("paran", award.胜利成语.transform).transform;
        // The idiom item is a prefab made of a Button, an Image, an IdiomExplainBut and a Text
        // child. IdiomExplainBut's Start adds the click listener to that Button.
        GameObject item = StandIn.Prefab(Go("成语", null));
        item.AddComponent<Button>();
        With<IdiomExplainBut>(item);
        Label("Text", item.transform);
        award.胜利成语.idiomObj = item;

        // SetDefenseShowData gets an Animator, an Image, two labels, and the building image made
        // in Build.
        GameObject show = Go("SetDefenseShowData", board);
        show.AddComponent<Animator>();
        award.防御展示 = With<SetDefenseShowData>(show);
        award.防御展示.主游戏界面建筑 = building;
        award.防御展示.name = Label("name", show.transform);
        award.防御展示.leve = Label("leve", show.transform);
    }
}
