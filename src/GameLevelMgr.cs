/*
 * Runs one round of a 9×9 idiom-fill puzzle. A level asset loaded from Resources fills the grid
 * cells. The meaning strings are then matched against the grid to find four-cell idioms, and one
 * tray button is made for each key cell. A tray tap or a hint writes a character into currKey,
 * oldDecideFun checks it, and SetNextSelcth moves to the next unsolved key, while BianSe plays the
 * completion effect and flies coins once all keys of an idiom are right. When no unsolved key
 * remains, a delayed callback records progress and shows the award board, and currKey, keyIndex,
 * currselectBut and the tray buttons' visibility are shared by the tray, hint and tap handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lean.Pool;
using LitJson;
using MintAnimation;
using UnityEngine;
using UnityEngine.UI;

public class GameLevelMgr : UnitySingleton<GameLevelMgr>
{
    /// <summary>
    /// Replaced by the level's 译义 array in SetLeveData. FindidiomGroupTest takes the first four
    /// characters of each entry longer than four characters as an idiom to look for, and the whole
    /// array is passed to the award board at the win.
    /// </summary>
    private string[] 含义 = new string[15];

    /// <summary>
    /// Cache behind CheackButs. The local lists named cheackButs in the methods below hide this
    /// field, so writes to them never touch the grid cache.
    /// </summary>
    private CheackBut[,] cheackButs;

    public CheackBut[,] CheackButs
    {
        get
        {
            // Built on first access and then kept. The children of playbg are read in row-major
            // order, so child index = i * 9 + j; for example, child 10 becomes cell [1, 1]. playbg
            // needs at least 81 children, each with a CheackBut.
            if (cheackButs == null)
            {
                cheackButs = new CheackBut[9, 9];
                int index = 0;
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < 9; j++)
                    {
                        cheackButs[i, j] = transform.Find("playbg").GetChild(index).GetComponent<CheackBut>();
                        index++;
                    }
                }
            }

            return cheackButs;
        }
    }


    public Transform selectParent;

    /// <summary>
    /// Key cells in play order. keyIndex points into this list, and SetNextSelcth searches it for
    /// cells whose isTrue is still false. It is emptied in SetLeveData before the grid is filled
    /// and read only after the cells and idioms are set up.
    /// </summary>
    public List<CheackBut> keyCheackbut;

    public Text leveid_head;
    public LeveProgress 关卡进度条;
    public LeveProgress 胜利页面进度条;

    [Header("填入文字后变得颜色")] public Color color;

    public GameObject 完成特效;

    public Transform 金币移动终点位置;
    /// <summary>
    /// Coins earned this level. It is reset in SetLeveData, raised by one as each coin tween from
    /// BianSe lands, and passed to the award board at the win.
    /// </summary>
    private int 本次金币 = 0;
    public Transform 金币父物体;

    public Transform 购买提示页面;

    private void Start()
    {
        // The manager stays hidden until SetLeveData(int) turns it on.
        gameObject.SetActive(false);
    }

    #region 数据计算

    /// <summary>
    /// Each entry holds four grid cells in reading order. It is filled by FindidiomGroupTest and
    /// searched by FindIdiom and oldDecideFun, and a cell where two idioms cross belongs to both
    /// entries.
    /// </summary>
    private List<Idiom> idiomDic = new List<Idiom>();

    /// <summary>
    /// Tray buttons, one per key cell. A button counts as hidden when its text component is
    /// disabled, which is how ShowSelectBut, 提示 and KeyFun tell used buttons from free ones.
    /// </summary>
    private List<selectBut> selectButs = new List<selectBut>();
    
    public void CloseMenu()
    {
        // Hides the manager only while isAgaingame is true. Between the last correct answer and
        // the win callback the flag is false, so the menu cannot be closed during that time.
        if (UnitySingleton<GameManager>.INSTANCE.isAgaingame)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetLeveData(int leveid)
    {
        gameObject.SetActive(true);
        // Loads the asset at Resources path Leve/<leveid>; for example, level 12 reads Leve/12.
        LeveData data = Resources.Load<LeveData>("Leve/" + leveid);
        SetLeveData(data);
    }

    /// <summary>
    /// Position of currKey in keyCheackbut; SetNextSelcth starts its forward search here.
    /// </summary>
    private int keyIndex;

    private CheackBut currKey = null;
    /// <summary>
    /// The tray button whose character a filled cell holds. It is set when a button is picked or a
    /// filled cell is selected, and cleared when a pick is right, so the button of a right answer
    /// is never shown again by a later pick.
    /// </summary>
    private selectBut currselectBut;

    private void SetLeveData(LeveData data)
    {
        // Setting isAgaingame here also makes a pending win callback from the previous level
        // return early.
        UnitySingleton<GameManager>.INSTANCE.isAgaingame = true;
        本次金币 = 0;
        金币移动终点位置.GetChild(0).GetComponent<Text>().text = 本次金币.ToString();

        currKey = null;

        idiomDic = new List<Idiom>();
        selectButs = new List<selectBut>();

        leveid_head.text = "第" + data.name + "关";
        含义 = data.译义;
        // Destroy is deferred to the end of the frame, so childCount and the child indexes stay
        // fixed while this loop runs.
        for (int i = 0; i < selectParent.childCount; i++)
        {
            Destroy(selectParent.GetChild(i).gameObject);
        }

        keyIndex = 0;
        keyCheackbut = new List<CheackBut>();

        // This local index hides the field of the same name used by the win callback. It walks
        // data.cheacks in the same row-major order as the grid, so data.cheacks needs at least 81
        // entries.
        int index = 0;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                CheackButs[i, j].SetCheackButData(data.cheacks[index]);
                // x is the row and y the column; BianSe compares them to tell a horizontal idiom
                // from a vertical one.
                CheackButs[i, j].x = i;
                CheackButs[i, j].y = j;

                index++;
            }
        }

        // Idioms are searched only after every cell has its data, since the search reads the
        // cells' characters.
        FindidiomGroupTest();
        if (keyCheackbut.Count != 0)
        {
            // MyList.ListRand gets a copy, so keyCheackbut keeps its play order and only the tray
            // follows the copy's order, with one button per key cell.
            List<CheackBut> cheackButs = new List<CheackBut>();
            foreach (var var in keyCheackbut)

            {
                cheackButs.Add(var);
            }

            MyList.ListRand(cheackButs);
            foreach (var var in cheackButs)
            {
                AddselectBut(var.mycheack);
            }
        }

        // Selects the first unsolved key cell. With an empty key list, the search finds nothing
        // and goes straight to the win sequence.
        SetNextSelcth();
        UnitySingleton<AwardManager>.INSTANCE.test();
    }

    private List<CheackBut> guo = new List<CheackBut>();

    //循环找到成语数组
    #region test

    private void FindidiomGroup()
    {
        // Scans by layout rather than by text. For each non-null cell not yet claimed whose right
        // neighbour (or, failing that, lower neighbour) is non-null, it walks back along that line
        // to the first NULL cell or the edge and takes four cells from there. Example: at (2,5)
        // with (2,6) non-null, if (2,3) is NULL the idiom is (2,4)…(2,7); if no NULL is met down
        // to column 0, it is (2,0)…(2,3).
        List<CheackBut> cheackButs = new List<CheackBut>();
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (CheackButs[i, j].mycheack.cheackEnum == cheackEnum.NULL)
                {
                    continue;
                }


                // Only the starting cell is checked against the claimed list, so a cell claimed by
                // a horizontal idiom can still start a vertical check.
                if (cheackButs.Contains(CheackButs[i, j]))
                {
                    continue;
                }
                else
                {
                    // Column 8 has no right neighbour, so only the downward run is tried there;
                    // row 8 likewise tries only the rightward run.
                    if (j == 8)
                    {
                        //下一个是空值 活着前面是空 边界值
                        if (CheackButs[i + 1, j].mycheack.cheackEnum != cheackEnum.NULL)
                        {
                            for (int l = i - 1; l >= 0; l--)
                            {
                                if (CheackButs[l, j].mycheack.cheackEnum == cheackEnum.NULL)
                                {
                                    CheackBut[] cheackss = new CheackBut[4]
                                    {
                                        CheackButs[l + 1, j],
                                        CheackButs[l + 2, j],
                                        CheackButs[l + 3, j],
                                        CheackButs[l + 4, j],
                                    };
                                    cheackButs.Add(CheackButs[l + 1, j]);
                                    cheackButs.Add(CheackButs[l + 2, j]);
                                    cheackButs.Add(CheackButs[l + 3, j]);
                                    cheackButs.Add(CheackButs[l + 4, j]);

                                    idiomDic.Add(new Idiom(cheackss));
                                    break;
                                }
                                else
                                {
                                    //循环到了第一个数
                                    if (l == 0)
                                    {
                                        CheackBut[] cheackss = new CheackBut[4]
                                        {
                                            CheackButs[l, j],
                                            CheackButs[l + 1, j],
                                            CheackButs[l + 2, j],
                                            CheackButs[l + 3, j]
                                        };
                                        cheackButs.Add(CheackButs[l, j]);
                                        cheackButs.Add(CheackButs[l + 1, j]);
                                        cheackButs.Add(CheackButs[l + 2, j]);
                                        cheackButs.Add(CheackButs[l + 3, j]);

                                        idiomDic.Add(new Idiom(cheackss));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (i == 8)
                    {
                        //下一个是空值 活着前面是空 边界值
                        if (CheackButs[i, j + 1].mycheack.cheackEnum != cheackEnum.NULL)
                        {
                            for (int l = j - 1; l >= 0; l--)
                            {
                                if (CheackButs[i, l].mycheack.cheackEnum == cheackEnum.NULL)
                                {
                                    CheackBut[] cheackss = new CheackBut[4]
                                    {
                                        CheackButs[i, l + 1],
                                        CheackButs[i, l + 2],
                                        CheackButs[i, l + 3],
                                        CheackButs[i, l + 4],
                                    };
                                    cheackButs.Add(CheackButs[i, l + 1]);
                                    cheackButs.Add(CheackButs[i, l + 2]);
                                    cheackButs.Add(CheackButs[i, l + 3]);
                                    cheackButs.Add(CheackButs[i, l + 4]);

                                    idiomDic.Add(new Idiom(cheackss));
                                    break;
                                }
                                else
                                {
                                    //循环到了第一个数
                                    if (l == 0)
                                    {
                                        CheackBut[] cheackss = new CheackBut[4]
                                        {
                                            CheackButs[i, l],
                                            CheackButs[i, l + 1],
                                            CheackButs[i, l + 2],
                                            CheackButs[i, l + 3]
                                        };
                                        cheackButs.Add(CheackButs[i, l]);
                                        cheackButs.Add(CheackButs[i, l + 1]);
                                        cheackButs.Add(CheackButs[i, l + 2]);
                                        cheackButs.Add(CheackButs[i, l + 3]);
                                        idiomDic.Add(new Idiom(cheackss));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Rightward is tried first. The downward branch runs only when the right
                        // neighbour is NULL, so a cell that starts both runs yields only the
                        // horizontal idiom here.
                        if (CheackButs[i, j + 1].mycheack.cheackEnum != cheackEnum.NULL)
                        {
                            // When j is 0 the loop body never runs. A run that starts at column 0
                            // is therefore claimed by its second cell, which walks back to l == 0.
                            for (int l = j - 1; l >= 0; l--)
                            {
                                if (CheackButs[i, l].mycheack.cheackEnum == cheackEnum.NULL)
                                {
                                    CheackBut[] cheackss = new CheackBut[4]
                                    {
                                        CheackButs[i, l + 1],
                                        CheackButs[i, l + 2],
                                        CheackButs[i, l + 3],
                                        CheackButs[i, l + 4],
                                    };
                                    cheackButs.Add(CheackButs[i, l + 1]);
                                    cheackButs.Add(CheackButs[i, l + 2]);
                                    cheackButs.Add(CheackButs[i, l + 3]);
                                    cheackButs.Add(CheackButs[i, l + 4]);

                                    idiomDic.Add(new Idiom(cheackss));
                                    break;
                                }
                                else
                                {
                                    //循环到了第一个数
                                    if (l == 0)
                                    {
                                        CheackBut[] cheackss = new CheackBut[4]
                                        {
                                            CheackButs[i, l],
                                            CheackButs[i, l + 1],
                                            CheackButs[i, l + 2],
                                            CheackButs[i, l + 3]
                                        };
                                        cheackButs.Add(CheackButs[i, l]);
                                        cheackButs.Add(CheackButs[i, l + 1]);
                                        cheackButs.Add(CheackButs[i, l + 2]);
                                        cheackButs.Add(CheackButs[i, l + 3]);
                                        idiomDic.Add(new Idiom(cheackss));
                                        break;
                                    }
                                }
                            }
                        }
                        //下一个是空值 活着前面是空 正常4个的
                        else if (CheackButs[i + 1, j].mycheack.cheackEnum != cheackEnum.NULL)
                        {
                            for (int l = i - 1; l >= 0; l--)
                            {
                                if (CheackButs[l, j].mycheack.cheackEnum == cheackEnum.NULL)
                                {
                                    CheackBut[] cheackss = new CheackBut[4]
                                    {
                                        CheackButs[l + 1, j],
                                        CheackButs[l + 2, j],
                                        CheackButs[l + 3, j],
                                        CheackButs[l + 4, j],
                                    };
                                    cheackButs.Add(CheackButs[l + 1, j]);
                                    cheackButs.Add(CheackButs[l + 2, j]);
                                    cheackButs.Add(CheackButs[l + 3, j]);
                                    cheackButs.Add(CheackButs[l + 4, j]);

                                    idiomDic.Add(new Idiom(cheackss));
                                    break;
                                }
                                else
                                {
                                    //循环到了第一个数
                                    if (l == 0)
                                    {
                                        CheackBut[] cheackss = new CheackBut[4]
                                        {
                                            CheackButs[l, j],
                                            CheackButs[l + 1, j],
                                            CheackButs[l + 2, j],
                                            CheackButs[l + 3, j]
                                        };
                                        cheackButs.Add(CheackButs[l, j]);
                                        cheackButs.Add(CheackButs[l + 1, j]);
                                        cheackButs.Add(CheackButs[l + 2, j]);
                                        cheackButs.Add(CheackButs[l + 3, j]);

                                        idiomDic.Add(new Idiom(cheackss));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Logs each found idiom as its four characters joined.
        foreach (var a in idiomDic)
        {
            print(a.idiom[0].mycheack.idiomStr + a.idiom[1].mycheack.idiomStr + a.idiom[2].mycheack.idiomStr +
                  a.idiom[3].mycheack.idiomStr);
        }
    }

    private void FindidiomGroupTest()
    {
        guo = new List<CheackBut>();

        // Entries of four characters or fewer are skipped, so an entry must carry at least one
        // character after the idiom; for example, an entry of length 9 gives curridiom from its
        // first four characters.
        foreach (var var in 含义)
        {
            if (var == "" || var == null)
            {
                continue;
            }

            if (var.Length <= 4)
            {
                continue;
            }

            string curridiom = var.Substring(0, 4);
            bool found = false;
            //找到第一行
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Cells are tried in row-major order. The first cell whose character equals
                    // the idiom's first character, and whose rightward or downward run spells the
                    // idiom, wins; found then stops both loops, so each entry adds at most one
                    // Idiom.
                    CheackBut cheackBut = CheackButs[i, j];
                    if (cheackBut.mycheack.cheackEnum == cheackEnum.NULL)
                    {
                        continue;
                    }

                    if (cheackBut.mycheack.idiomStr == curridiom[0].ToString())
                    {
                        CheackBut[] cheackButs = new CheackBut[4];
                        string teststr = "";

                        int index1 = 0;

                        // Reads up to four cells rightward. Near the edge fewer are read; for
                        // example, from column 7 only columns 7 and 8 are read, the last two array
                        // slots stay null, and with one character per cell that text is too short
                        // to match.
                        for (int k = j; k < 9; k++)
                        {
                            teststr += CheackButs[i, k].mycheack.idiomStr;
                            cheackButs[index1] = CheackButs[i, k];
                            index1++;
                            if (index1 == 4)
                            {
                                break;
                            }
                        }

                        if (teststr.Contains(curridiom))
                        {
                            idiomDic.Add(new Idiom(cheackButs));
                            found = true;
                            break;
                        }


                        // The rightward try failed, so the same start cell is tried downward with
                        // a fresh array and text.
                        cheackButs = new CheackBut[4];
                        teststr = "";
                        int index2 = 0;
                        for (int k = i; k < 9; k++)
                        {
                            teststr += CheackButs[k, j].mycheack.idiomStr;
                            cheackButs[index2] = CheackButs[k, j];

                            index2++;
                            if (index2 == 4)
                            {
                                break;
                            }
                        }

                        if (teststr.Contains(curridiom))
                        {
                            idiomDic.Add(new Idiom(cheackButs));
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    break;
                }
            }
        }

        // An entry that matches nowhere adds nothing, so idiomDic can be shorter than 含义. Two
        // entries with the same text both match the same cells and add two Idioms.
        foreach (var a in idiomDic)
        {
            print(a.idiom[0].mycheack.idiomStr + a.idiom[1].mycheack.idiomStr + a.idiom[2].mycheack.idiomStr +
                  a.idiom[3].mycheack.idiomStr);
        }
    }

    private bool isHave(CheackBut b)
    {
        return false;
    }

    #endregion

    #endregion


    #region 游戏相关

    private void SetSelcth()
    {
        // Precondition: keyIndex is a valid index into keyCheackbut. The old highlight is removed
        // before the new one is set, so only one cell is marked.
        if (currKey != null)
        {
            currKey.RemveKeySelect();
        }

        currKey = keyCheackbut[keyIndex];
        currKey.SetKeySelect();
    }

    private void SetSelcth(CheackBut but)
    {
        if (currKey != null)
        {
            currKey.RemveKeySelect();
        }

        // For a filled cell, currselectBut becomes the last tray button whose text contains the
        // cell's character, since the loop does not stop at the first match.
        if (but.idiom_text.text != "")
        {
            string str = but.idiom_text.text;
            foreach (var var in selectButs)
            {
                if (var.idiom_text.text.Contains(str))
                {
                    currselectBut = var;
                }
            }
        }


        currKey = but;
        // IndexOf gives -1 for a cell that is not in keyCheackbut.
        keyIndex = keyCheackbut.IndexOf(but);
        currKey.SetKeySelect();
    }

    private void SetNextSelcth()
    {
        // Searches forward from keyIndex, including the current cell, then from the start. With
        // unsolved keys at 2 and 7, keyIndex 5 lands on 7, and keyIndex 8 wraps to 2.
        for (int i = keyIndex; i < keyCheackbut.Count; i++)
        {
            if (keyCheackbut[i].isTrue == false)
            {
                keyIndex = i;
                SetSelcth();
                return;
            }
        }

        foreach (CheackBut cheack in keyCheackbut)
        {
            if (cheack.isTrue == false)
            {
                keyIndex = keyCheackbut.IndexOf(cheack);
                SetSelcth();
                return;
            }
        }

        //没找到 游戏胜利

        UnitySingleton<GameManager>.INSTANCE.isAgaingame = false;

        // The win is handed to GameManager.携程等待 with 1.5 and run as a coroutine. The callback
        // bails out if isAgaingame has been set true again in the meantime, which SetLeveData does
        // when another level loads.
        StartCoroutine(UnitySingleton<GameManager>.INSTANCE.携程等待(1.5f, () =>
        {
            if (UnitySingleton<GameManager>.INSTANCE.isAgaingame)
            {
                return;
            }

            UnitySingleton<SoundManager>.INSTANCE.PlaySound("win");
            // Setting the flag back lets CloseMenu hide the manager again, and any other callback
            // queued here then returns at the check above.
            UnitySingleton<GameManager>.INSTANCE.isAgaingame = true;
            UnitySingleton<GameManager>.INSTANCE.AddPlayerPrefs("LevelId", 1);
            UnitySingleton<GameManager>.INSTANCE.Update第几关();
            UnitySingleton<AwardManager>.INSTANCE.ShowNpcShowBoard(idiomDic, 含义, 本次金币);
            // index counts wins across levels. On the sixth win since its last reset it becomes 6,
            // which shows a reward video and sets it back to 0.
            index++;
            if (index > 5)
            {
                UnitySingleton<GameManagerAdv>.INSTANCE.ShowRewardVideo();
                index = 0;
            }
        }));

        print("游戏胜利");
    }

    public void AddselectBut(cheack cheack)
    {
        // Each call makes one tray button from Prefab/selectGrid carrying the key cell's
        // character. SetParent with false keeps the prefab's local layout under selectParent.
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/selectGrid"));
        selectButs.Add(go.GetComponent<selectBut>());
        go.GetComponent<selectBut>().idiom_text.text = cheack.idiomStr;
        go.transform.SetParent(selectParent, false);
    }

    /// <summary>
    /// Shows one hidden tray button with this character. Buttons with the same character are
    /// alike, so any one of them will do.
    /// </summary>
    private void ShowSelectBut(string str)
    {
        foreach (var var in selectButs)
        {
            if (var.idiom_text.text.Contains(str) && !var.idiom_text.enabled)
            {
                var.Show();
                return;
            }
        }
    }

    /// <summary>
    /// Returns the first idiom, in idiomDic order, that holds this cell and still has a cell not
    /// marked complete, or null when there is none. At a crossing, the earlier-found idiom is
    /// chosen while it is unfinished.
    /// </summary>
    private Idiom FindIdiom(CheackBut but)
    {
        Idiom idiom = null;
        foreach (var var in idiomDic)
        {
            if (var.idiom[0].Equals(but) || var.idiom[1].Equals(but) || var.idiom[2].Equals(but) ||
                var.idiom[3].Equals(but))
            {
                if (FindNoWanCheng(var.idiom).Count != 0)
                {
                    idiom = var;
                    break;
                }
            }
        }


        return idiom;
    }

    /// <summary>
    /// Win counter read and written only by the win callback in SetNextSelcth; it is not reset by
    /// SetLeveData.
    /// </summary>
    int index = 0;


    public void 提示()
    {
        // Reveals the answer in the current key cell, then checks it like a pick, which confirms
        // it and moves on. A wrong pick in the cell goes back to the tray, and one tray button
        // with the answer is hidden. The hint count drops only after that. With no hints left,
        // the purchase page opens instead.
        if (UnitySingleton<GameManager>.INSTANCE.提示次数 > 0)
        {
            if (currKey.isHave)
            {
                ShowSelectBut(currKey.idiom_text.text);
            }

            //设置当前key值
            currKey.idiom_text.text = currKey.mycheack.idiomStr;
            // isHave marks the key cell as filled, which FindNoHave and the next tray pick read.
            currKey.isHave = true;
            // Only the first visible button containing the answer is hidden. currKey is read here
            // without a null check, so a key cell must already be selected.
            foreach (var var in selectButs)
            {
                if (var.idiom_text.text.Contains(currKey.idiom_text.text) && var.idiom_text.enabled)
                {
                    var.Hide();
                    break;
                }
            }

            // The written text is the cell's own answer, so oldDecideFun takes its right-answer
            // branch: the cell becomes true, currselectBut is cleared and the next key is
            // selected.
            DecideDaan(currKey.idiom_text.text);
            UnitySingleton<GameManager>.INSTANCE.提示次数 -= 1;
        }
        else
        {
            print("播放广告");
            购买提示页面.gameObject.SetActive(true);
        }
    }

    public void 购买提示次数()
    {
        //激励视频类型
        UnitySingleton<GameManagerAdv>.INSTANCE.stimulateEnum = StimulateEnum.Hint;
        // The reward type is set before the video is requested. The purchase page closes straight
        // after the request and does not wait for the video.
        UnitySingleton<GameManagerAdv>.INSTANCE.ShowRewardVideo();
        购买提示页面.gameObject.SetActive(false);
    }

    private void DecideDaan(string t)
    {
        // Both the hint and a tray pick route their character through oldDecideFun.
        oldDecideFun(t);
    }

    public void DecideDaan(selectBut but)
    {
        if (currselectBut == null)
        {
            // A correct pick in another cell cleared currselectBut, so a wrong pick still in this
            // cell gets a tray button back by its character.
            if (currKey.isHave)
            {
                ShowSelectBut(currKey.idiom_text.text);
            }

            currselectBut = but;
            currselectBut.Hide();
        }
        else
        {
            // When the cell already holds a pick, the button in currselectBut is shown again
            // before the new button is hidden, so the number of hidden buttons stays equal to the
            // number of filled key cells.
            if (currKey.isHave)
            {
                currselectBut.Show();
            }

            currselectBut = but;
            currselectBut.Hide();
        }

        // The cell shows the pick in the configured color and is marked filled before the check
        // runs.
        currKey.idiom_text.color = color;
        currKey.idiom_text.text = but.idiom_text.text;
        currKey.isHave = true;
        DecideDaan(but.idiom_text.text);
    }

    private void newDecideFun()
    {
        // Checks by cell state. It first moves to a key cell of the current idiom that has no
        // character yet. When all key cells are filled, each key not yet true gets SetFalse and
        // the selection ends on the last of them; when all keys are true, the idiom's completion
        // effect starts. FindIdiom must return an idiom for currKey here.
        Idiom idiom = FindIdiom(currKey);
        List<CheackBut> strs = new List<CheackBut>();
        List<CheackBut> strs2 = new List<CheackBut>();

        strs = FindNoHave(idiom.idiom);
        if (strs.Count != 0)
        {
            SetSelcth(strs[0]);
            return;
        }

        //当前成语全是key值
        strs2 = FindNoTrue(idiom.idiom);
        if (strs2.Count != 0)
        {
            foreach (var var in strs2)
            {
                var.SetFalse();
                SetSelcth(strs2[strs2.Count - 1]);
            }
        }
        else
        {
            //正确 变色
            StartCoroutine(BianSe(idiom.idiom));
        }
    }

    private void oldDecideFun(string but)
    {
        // A right pick fixes the cell (isTrue) and clears currselectBut, so that button stays
        // hidden. A wrong pick plays a sound and calls SetFalse, and the selection stays on this
        // cell.
        if (but.Contains(currKey.mycheack.idiomStr))
        {
            currKey.isTrue = true;
            currselectBut = null;
            SetNextSelcth();
        }
        else
        {
            //回弹
            UnitySingleton<SoundManager>.INSTANCE.PlayVoic("tiancicuowu2");

            currKey.SetFalse();
        }

        // Every idiom is rechecked, not only currKey's, because a cell at a crossing can finish
        // two idioms at once. An idiom qualifies when all its key cells are true and at least one
        // cell is not yet complete. BianSe marks all four cells complete before its first yield,
        // so the same idiom is not started twice.
        foreach (var var in idiomDic)
        {
            //有key值的变色
            if (FindNoTrue(var.idiom).Count == 0 && FindNoWanCheng(var.idiom).Count != 0)
            {
                StartCoroutine(BianSe(var.idiom));
            }
        }
    }

    /// <summary>
    /// Idioms already visited by NextFindIdiom. Nothing in this class clears it, so entries carry
    /// over between calls and levels.
    /// </summary>
    List<Idiom> guoIdiom = new List<Idiom>();

    //找到下一个不是 当前的成语
    private Idiom NextFindIdiom(Idiom idiom)
    {
        // Returns the first other unvisited idiom that shares a cell with this one and still holds
        // unsolved keys, else null. The outer loop's body returns on its first pass, so the search
        // runs once rather than once per cell.
        guoIdiom.Add(idiom);
        foreach (var cheackBut in idiom.idiom)
        {
            foreach (var idiom1 in idiomDic)
            {
                if (idiom != idiom1 && !guoIdiom.Contains(idiom1))
                {
                    foreach (var cheackin in idiom.idiom)
                    {
                        foreach (var cheackin1 in idiom1.idiom)
                        {
                            if (cheackin == cheackin1)
                            {
                                if (FindNoTrue(idiom1.idiom).Count != 0)
                                {
                                    return idiom1;
                                }
                            }
                        }
                    }
                }
            }

            print("没有找到");
            return null;
        }

        return null;
    }

    //找到成语中 key值 且 值不为true 的
    private List<CheackBut> FindNoTrue(CheackBut[] cheackButs)
    {
        // Only key cells count, so an idiom with no key cells returns an empty list and counts as
        // solved in oldDecideFun.
        List<CheackBut> strs = new List<CheackBut>();
        foreach (var var in cheackButs)
        {
            //成语为key值 且值不为true
            if (var.mycheack.cheackEnum == cheackEnum.key && var.isTrue == false)
            {
                strs.Add(var);
            }
        }

        return strs;
    }

    //查找成语是否完成
    private List<CheackBut> FindNoWanCheng(CheackBut[] cheackButs)
    {
        // Counts every cell, key or not. An empty result means the idiom has already had its
        // completion effect.
        List<CheackBut> strs = new List<CheackBut>();

        foreach (var var in cheackButs)
        {
            if (var.isWanCheng == false)
            {
                strs.Add(var);
            }
        }

        return strs;
    }

    //找到没填字的
    private List<CheackBut> FindNoHave(CheackBut[] cheackButs)
    {
        // Lists key cells with no character placed; fixed cells are never returned.
        List<CheackBut> strs = new List<CheackBut>();

        foreach (var var in cheackButs)
        {
            if (var.mycheack.cheackEnum == cheackEnum.key && var.isHave == false)
            {
                strs.Add(var);
            }
        }

        return strs;
    }


    private IEnumerator BianSe(CheackBut[] cheackButs)
    {
        // Cells in one row share x, so the first two cells give the direction: same x plays the
        // horizontal effect (true), and same y plays the vertical one. The array must hold four
        // cells.
        if (cheackButs[0].x == cheackButs[1].x)
        {
            cheackButs[1].完成动效图(true, transform.Find("playbg"));
        }
        else if (cheackButs[0].y == cheackButs[1].y)
        {
            cheackButs[1].完成动效图(false, transform.Find("playbg"));
        }

        // All four cells are marked complete before the first yield. StartCoroutine runs the body
        // up to that yield at once, so a check in the same frame already sees the idiom as done.
        for (int i = 0; i < 4; i++)
        {
            cheackButs[i].isWanCheng = true;
        }


        // Each cell is then revealed in turn, 0.1 s apart, with sound, black text and its
        // MintAnimation.
        for (int i = 0; i < 4; i++)
        {
            cheackButs[i].isWanCheng = true;
            cheackButs[i].SetWanCheng();
            UnitySingleton<SoundManager>.INSTANCE.PlaySound("zi");
            cheackButs[i].idiom_text.color = Color.black;
            cheackButs[i].gameObject.GetComponent<MintAnimationComponent>().Play();
            yield return new WaitForSeconds(0.1f);
            // After the fourth cell, four coins leave the last cell 0.1 s apart, and each flies
            // for 0.7 s along a four-point Bezier path to the counter. Each landing adds one coin,
            // so a finished idiom is worth 4, and a level with 6 idioms gives 24.
            if (i == 3)
            {
                // 移动金币Bezier
                for (int k = 0; k < 4; k++)
                {
                    GameObject worldJin = Instantiate(Resources.Load<GameObject>("Prefab/金币"));
                    // The coin is parented without keeping its world position, then moved to the
                    // cell's world position, so its start point does not depend on 金币父物体's
                    // transform.
                    worldJin.transform.SetParent(金币父物体, false);
                    worldJin.transform.position = cheackButs[3].transform.position;
                    LTBezierPath lTBezierPath = new LTBezierPath(new[]
                    {
                        worldJin.transform.position,
                        worldJin.transform.position - new Vector3(180, 107),
                        worldJin.transform.position - new Vector3(280, 0),
                        金币移动终点位置.position,
                    });
                    LeanTween.move(worldJin, lTBezierPath, 0.7f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
                    {
                        本次金币++;
                        金币移动终点位置.GetChild(0).GetComponent<Text>().text = 本次金币.ToString();
                        // The coin is destroyed in the completion callback, after the counter text
                        // is updated.
                        Destroy(worldJin);
                    });
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }

    public void KeyFun(CheackBut cheack)
    {
        // Cells of a completed idiom ignore taps.
        if (cheack.isWanCheng)
        {
            return;
        }

        // Tapping a filled cell clears it, returns one hidden tray button with its character and
        // resets isTrue, so SetNextSelcth will visit it again; the selection does not move.
        // Tapping an empty cell selects it, and the search for the next cell goes on from there.
        if (cheack.idiom_text.text != "")
        {
            //移除已经赋值的答案
            string str = cheack.idiom_text.text;
            // The cell is cleared only when a hidden tray button with its character exists. A
            // filled cell whose character no hidden button carries stays as it is.
            foreach (var var in selectButs)
            {
                if (var.idiom_text.text.Contains(str) && !var.idiom_text.enabled)
                {
                    var.Show();
                    cheack.idiom_text.text = "";
                    cheack.isHave = false;
                    cheack.isTrue = false;
                    break;
                }
            }
        }
        else
        {
            if (currKey != null)
            {
                currKey.RemveKeySelect();
            }

            currKey = cheack;
            keyIndex = keyCheackbut.IndexOf(cheack);
            currKey.SetKeySelect();
        }
    }

    #endregion
}
