/*
 * Runs a timed quiz in which one character of an idiom is blanked and the player picks it from two
 * choices. Init parses text rows into TureOrFalse entries, StartTopic resets the round, and
 * ExtractTopic draws a question not yet answered correctly. Judge fills the blank and routes the
 * pick to the right-answer or wrong-answer path; a right answer advances the slider through
 * LoadValue, which either continues or ends the round. isStart is shared by Update and Judge, both
 * as the countdown switch and as the input lock, and the reward tier comes from the count of
 * correct answers.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TheDailyTopic : UnitySingleton<TheDailyTopic> 
{
    public Text[] totipIdiom;
    public Text[] 答错题页面成语文本框;
    public Text zuoText;
    public Text youtext;
    public Text 第几题;
    public Text 答错题页面成语含义;
    public Text 倒计时text;
    public GameObject 正在答题页面;
    public GameObject 奖励页面;
    public GameObject 答错页面;
    public GameObject 答题页面;
    public GameObject 奖励提示页面;
    public GameObject 签到界面;
    public GameObject 奖励父物体;
    public GameObject 金;
    public GameObject 银;
    public GameObject 铜;
    public GameObject 烟花;
    public GameObject 诸葛亮;
    /// <summary>
    /// Count of correct answers that ends the round early; it also matches the gold-tier threshold
    /// in LoadValue and 获得奖励.
    /// </summary>
    private int Tiindex = 21;
    public Slider 题目进度条;
    private int currTiindex;
    private int truetiindex;
    private bool isStart;
    public float countDown = 300;//倒计时总时长 300秒
    private float currcountDown;
    private TureOrFalse currTi;
    private List<TureOrFalse> tureOrFalesList =new List<TureOrFalse>();

    public void Init() {
        string[] Datelist = LoadDate.Load("TureOrFaleData");


        Debug.Log(Datelist.Length);
       
        // Skips the first row and the last row: i runs from 1 while i < Length - 1.
        for (int i = 1; Datelist.Length-1 > i; i++)
        {
            Debug.Log(Datelist[i]);
            if (Datelist[i] != null && Datelist[i] != "" && Datelist[i].Length >= 2)
            
            {
                string[] list = Datelist[i].Split(',');
                if (list[0] != null && list[0] != "") {

                    string hanyi = "";
                    // Columns 0 to 2 are the idiom, the right choice and the wrong choice; columns
                    // from 3 on are rejoined with commas, and an empty field adds no comma after
                    // it, so fields x, "", y give "x,y".
                    for (int j = 3; j < list.Length; j++)
                    {
                        hanyi += list[j];
                        if (j != list.Length - 1 && list[j] != "")
                        {
                            hanyi += ",";
                        }
                    }

                    tureOrFalesList.Add(new TureOrFalse(list[0], list[1], list[2], hanyi));
                }
            }
            
        }
        
    }

   


    // Update is called once per frame
    void Update()
    {
        if (isStart) {
            currcountDown -= Time.deltaTime;
            // The cast binds before the division, so 125.7 seconds shows as "2:5", with no zero
            // padding.
            倒计时text.text = ((int)currcountDown / 60) + ":" + ((int)currcountDown % 60);
            if (currcountDown <= 0)
            {
                // isStart is cleared right after, so the reward is granted only once when time
                // runs out.
                获得奖励();
                isStart = false;
                currcountDown = 0;
                倒计时text.text = ((int)currcountDown).ToString();
            }
        }

    }

    public void StartTopic() {
        currcountDown = countDown;
        题目进度条.value = 0;
        isStart = true;
        答题页面.SetActive(true);
        签到界面.SetActive(false);
        // A new list makes every question drawable again in this round.
        答对的题 = new List<TureOrFalse>();
        currTiindex = 0;
        truetiindex = 0;
        ExtractTopic();

    }


    private void ExtractTopic() {
        // Unlocks Judge and resumes the countdown that Judge paused.
        isStart = true;
        currkong = null;
        TureOrFalse thisti;
        do
        {
            // Redraws until the entry is not in 答对的题; Contains compares references, because
            // TureOrFalse does not override Equals.
            thisti = tureOrFalesList[Random.Range(0,tureOrFalesList.Count)];
        } while (答对的题.Contains(thisti));


        currTi = thisti;

        for (int i = 0; i < currTi.IdiomString.Length; i++)
        {
            // A character matches when Truedaan is that single character; if several match, the
            // last one becomes currkong. The idiom must be no longer than totipIdiom.
            if (currTi.IdiomString[i].ToString().Contains(currTi.Truedaan)) {
                totipIdiom[i].text = "";
                currkong = totipIdiom[i];
            }
            else
            {
                totipIdiom[i].text = currTi.IdiomString[i].ToString();
            }
        }
        Debug.Log("填词完成");

        // 答题部分

        // 我有两个答案 随机取一个

        int df = Random.Range(0, 2);
        // Random.Range with int bounds excludes the max, so df is 0 or 1 and the right answer
        // lands on either side with equal odds.
        if (df == 0)
        {
            zuoText.text = currTi.Truedaan;
            youtext.text = currTi.Falsedaan;
        }
        else {
            zuoText.text = currTi.Falsedaan;
            youtext.text = currTi.Truedaan;
        }
        // Shows the number of correct answers so far, not the question's position in the round.
        第几题.text = truetiindex.ToString();
    }



    /// <summary>
    /// true 代表左边，false代表右边
    /// </summary>
    /// <param name="turefalse"></param>
    public void Judge(bool turefalse)
    {
        if (!isStart)
        {
            return;
        }
        // Locks out further taps and pauses the countdown until the next ExtractTopic.
        isStart = false;
        if (turefalse)
        {
            currkong.text = zuoText.text;
            currkong.GetComponent<MintAnimation.MintAnimationComponent>().Play();
            // Both branches pass 0.6f and a callback to 携程等待; the callback compares the chosen
            // text with Truedaan, starts feedback, and passes a second 0.6f callback that calls
            // the matching handler.
            StartCoroutine(GameManager.INSTANCE.携程等待(0.6f,()=> 
            {
                if (zuoText.text == currTi.Truedaan)
                {
                    StartCoroutine(答对动画());
                    StartCoroutine(GameManager.INSTANCE.携程等待(0.6f, () => 
                    {
                        答对是调用的方法();
                    }));
                }
                else {
                    StartCoroutine(答错动画());
                    StartCoroutine(GameManager.INSTANCE.携程等待(0.6f, () =>
                    {
                        答错题调用的方法();
                    }));
                }
                Debug.Log(currTiindex);
            }));

        }
        else
        {
            currkong.text = youtext.text;
            currkong.GetComponent<MintAnimation.MintAnimationComponent>().Play();
            StartCoroutine(GameManager.INSTANCE.携程等待(0.6f, () =>
            {
                if (youtext.text == currTi.Truedaan)
                {
                    StartCoroutine(答对动画());
                    StartCoroutine(GameManager.INSTANCE.携程等待(0.6f, () =>
                    {
                        答对是调用的方法();
                    }));
                }
                else
                {
                    StartCoroutine(答错动画());
                    StartCoroutine(GameManager.INSTANCE.携程等待(0.6f, () =>
                    {
                        答错题调用的方法();
                    }));
                }
            }));
        }
        
    }

    IEnumerator 答对动画() {
        烟花.SetActive(true);
        SoundManager.INSTANCE.PlayVoic("qiandaoZhengQue");
        诸葛亮.GetComponent<Animator>().SetTrigger("dui");
        // Plays the first four tile animations 0.05 seconds apart, so totipIdiom needs at least
        // four entries.
        for (int i = 0; i < 4; i++)
        {
            totipIdiom[i].transform.parent.GetComponent<MintAnimation.MintAnimationComponent>().Play();
            yield return new WaitForSeconds(0.05f);
        }
    }
    IEnumerator 答错动画() {
        SoundManager.INSTANCE.PlayVoic("qiandaoCuoWu");
        诸葛亮.GetComponent<Animator>().SetTrigger("cuo");
        for (int i = 0; i < 4; i++)
        {
            totipIdiom[i].transform.parent.GetComponent<MintAnimation.MintAnimationComponent>().Play();
            totipIdiom[i].transform.parent.GetComponent<Animator>().SetTrigger("cuo");
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator LoadValue(Slider start, float end)
    {
        // Adds 0.03 each frame until the value reaches end, so going from 3 to 4 takes about 34
        // frames.
        while (start.value < end)
        {
            start.value += 0.03f;
            yield return null;
        }

        // Tier animations play when the correct count reaches 10, 16 and 21.
        switch (truetiindex)
        {
            case 10:
                铜.GetComponent<Animator>().SetTrigger("hua");
                break;
             case 16:
                银.GetComponent<Animator>().SetTrigger("hua");
                break;
             case 21:
                金.GetComponent<Animator>().SetTrigger("hua");
                break;
        }
        // At 21 correct answers the round ends with the reward; otherwise the next question is
        // drawn.
        if (truetiindex == Tiindex)
        {
            获得奖励();
        }
        else
        {
            // 到其他部分了
            继续答题();
            Debug.Log("答对了  继续答题");
        }

    }
    // 答对是调用的方法
    void 答对是调用的方法() {
        // Recorded so ExtractTopic will not draw this question again.
        答对的题.Add(currTi);
        truetiindex++;
        GameManager.INSTANCE.AddMoney(10);
        // The slider's target is the new count; the third correct answer animates it toward 3.
        StartCoroutine(LoadValue( 题目进度条, truetiindex));
    }

    void 答错题调用的方法(){
        正在答题页面.SetActive(false);
        答错页面.SetActive(true);
        for (int i = 0; i < 答错题页面成语文本框.Length; i++)
        {
            // Shows the full idiom, so IdiomString must be at least as long as 答错题页面成语文本框. isStart
            // stays false, so the countdown stays paused on this page.
            答错题页面成语文本框[i].text = currTi.IdiomString[i].ToString();

        }
        答错题页面成语含义.text = currTi.Hanyi;
    }

    public void 继续答题() {
        奖励提示页面.gameObject.SetActive(false);
        // currTiindex is set to 0 only in StartTopic.
        if (currTiindex == Tiindex)
        {
            获得奖励();
        }
        else
        {
            // 到其他部分了
            正在答题页面.SetActive(true);
            // Also sets isStart again, which resumes the countdown.
            ExtractTopic();
            Debug.Log("抽取题目");
        }
        答错页面.SetActive(false);
    }


    public void 获得奖励() {
        第几题.text = truetiindex.ToString();
        奖励提示页面.gameObject.SetActive(false);
        int currcurrency = 0;

        奖励页面.SetActive(true);
        // The tier depends on the correct count: fewer than 16 gives 50, 16 to 20 gives 100, and
        // 21 or more gives 200; with 12 correct, case 50 runs.
        if (truetiindex < 16) {
            currcurrency = 50;
        }
        else if (truetiindex < 21)
        {
            currcurrency = 100;
        }
        else {
            currcurrency = 200;
        }

        // 生成奖励
        switch (currcurrency)
            {
            // 铜钱
            case 50:
                curr = SignInShowGrade.tong;
                奖励页面.GetComponent<Animator>().SetTrigger("tong");
                AwardManager.INSTANCE.设置奖励提示(奖励父物体.transform, currcurrency, false, false, false, 0);
                break;
            // 银钞
            case 100:
                curr = SignInShowGrade.yin;
                奖励页面.GetComponent<Animator>().SetTrigger("yin");
                AwardManager.INSTANCE.设置奖励提示(奖励父物体.transform, currcurrency, false, false, false, 1);
                DealPowerManager.INSTANCE.AddPower(1);
                break;
            // 金锭
            case 200:
                // The gold tier also adds one to 抽卡次数 and 3 power, while silver adds 1 power.
                curr = SignInShowGrade.jin;
                奖励页面.GetComponent<Animator>().SetTrigger("jin");
                AwardManager.INSTANCE.设置奖励提示(奖励父物体.transform, currcurrency, false, false, true,3);
                GameManager.INSTANCE.抽卡次数+=1;
                DealPowerManager.INSTANCE.AddPower(3);
                break;
        }




    }

    public void 完成答题() {
       
        // Passes the tier stored by the last 获得奖励 call; before any reward, curr holds the enum's
        // default value.
        SignInManager.INSTANCE.SetCurrYaopaiGrade(curr);
    }
    public GameObject 本次腰牌;

    List<TureOrFalse>  答对的题 = new List<TureOrFalse>();

    /// <summary>
    /// The blanked text box for the current question; ExtractTopic resets it to null and then sets
    /// it, and Judge writes the chosen answer into it.
    /// </summary>
    Text currkong;

    SignInShowGrade curr;
}

/// <summary>
/// Holds one question, with mutable properties; a parsed entry is identified by reference.
/// </summary>
public class TureOrFalse {
    private string idiomTotip;
    private string idiomString;
    private string truedaan;
    private string falsedaan;
    private string hanyi;

    public TureOrFalse(string idiomString, string truedaan, string falsedaan, string hanyi)
    {
        this.idiomString = idiomString;
        this.truedaan = truedaan;
        this.falsedaan = falsedaan;
        this.hanyi = hanyi;
    }

    public string IdiomString { get => idiomString; set => idiomString = value; }
    public string Truedaan { get => truedaan; set => truedaan = value; }
    public string Falsedaan { get => falsedaan; set => falsedaan = value; }
    public string Hanyi { get => hanyi; set => hanyi = value; }
}
