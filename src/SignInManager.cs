/*
 * Runs a seven-slot sign-in board. Each slot's grade is kept in GameData.data under the persistent
 * data path, and the sign-in count and whether today is signed come from Jungle_DailyCheck. Init
 * loads the file, marks the current slot and sets each slot's look, setting index and PitchYaopai,
 * which the other public methods use. A player may pick only the current slot or an earlier one.
 * SetCurrYaopaiGrade records the sign-in through Jungle_DailyCheck, stores the grade on the picked
 * slot and writes the file back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using LitJson;

public class SignInManager : UnitySingleton<SignInManager>
{
    /// <summary>
    /// Slot i in this list matches data.datas[i], so the list must not hold more entries than
    /// data.datas, which has seven unless the file held another count.
    /// </summary>
    [Tooltip("签到的所有腰牌")]
    public List<SignInShowGo> signInShowGos;

    public GameObject 今日是否签到提示物体;

    public GameObject 金币提示小红点;
    public Text 签到次数;
    public Text 还差几天领大礼包;

    public Text totiptest;

    private SigninData data = new SigninData();
    /// <summary>
    /// index is the current slot and also the highest slot YaopaiButFun lets the player pick.
    /// </summary>
    int signNum;
    int index;

    public SignInShowGo PitchYaopai;

    //全局
    public GameObject 签到揍笨;
    public GameObject 重新邹本;
    public GameObject 无本退朝;

    public void Init()
    {
        Read();
        signNum = Jungle_DailyCheck.INSTANCE.GetSignNum();
        // Today is already signed, so the current slot is the last one signed: with signNum 3,
        // index is 2, the third slot.
        if (Jungle_DailyCheck.INSTANCE.IsOneDay())
        {
            今日是否签到提示物体.SetActive(false);
            index = signNum - 1;

            GameManager.INSTANCE.抽卡次数 = GameManager.INSTANCE.抽卡次数;
        }
        else
        {
            // When Jungle_DailyCheck asks for a reset, every slot returns to def, both PlayerPrefs
            // keys are removed, the blank data is saved and read back, and 抽卡次数 becomes 1.
            if (Jungle_DailyCheck.INSTANCE.NeedClean())
            {
                data.Empty();
                PlayerPrefs.DeleteKey("signNum");
                PlayerPrefs.DeleteKey("signData");
                Save();
                Read();
                GameManager.INSTANCE.抽卡次数 = 1;
            }

            signNum = Jungle_DailyCheck.INSTANCE.GetSignNum();
            // Today is not signed yet, so index points at the next slot to sign: with signNum 3,
            // index is 3, the fourth slot.
            index = signNum;
            Debug.Log(signNum);
        }

        签到次数.text = signNum.ToString();
        // The label shows 7 minus signNum, e.g. 4 when signNum is 3.
        还差几天领大礼包.text = (7 - signNum).ToString();

        foreach (var item in data.datas)
        {
            Debug.Log(item.grade);
        }

        for (int i = 0; i < signInShowGos.Count; i++)
        {
            if (index == i)
            {
                signInShowGos[i].SetPitch();
                PitchYaopai = signInShowGos[i];
            }
            else
            {
                signInShowGos[i].SetNoPitch();
            }

            signInShowGos[i].SetGoLevel(data.datas[i].grade);

            // The three panels are set again on every pass, so only the last slot's grade decides
            // them: def shows 签到揍笨, any other grade shows 重新邹本, and 无本退朝 stays hidden.
            switch (data.datas[i].grade)
            {
                case SignInShowGrade.def:
                    签到揍笨.SetActive(true);
                    重新邹本.SetActive(false);
                    无本退朝.SetActive(false);
                    break;
                case SignInShowGrade.tong:
                    签到揍笨.SetActive(false);
                    重新邹本.SetActive(true);
                    无本退朝.SetActive(false);
                    break;
                case SignInShowGrade.yin:
                    签到揍笨.SetActive(false);
                    重新邹本.SetActive(true);
                    无本退朝.SetActive(false);
                    break;
                case SignInShowGrade.jin:
                    签到揍笨.SetActive(false);
                    重新邹本.SetActive(true);
                    无本退朝.SetActive(false);
                    break;
                default:
                    break;

            }
        }
    }

    /// <summary>
    /// Taps on slots after index are ignored, so only the current slot or an earlier one can become
    /// PitchYaopai.
    /// </summary>
    public void YaopaiButFun(SignInShowGo go)
    {
        if (signInShowGos.IndexOf(go) > index)
            return;

        if (PitchYaopai != null)
        {
            PitchYaopai.SetNoPitch();
        }
        go.SetPitch();
        PitchYaopai = go;
    }

    /// <summary>
    /// Does nothing if the picked slot is already jin. PitchYaopai must be set, by Init or by a
    /// tap, before this runs.
    /// </summary>
    public void SetCurrYaopaiGrade(SignInShowGrade grade)
    {
        if (PitchYaopai.Grade == SignInShowGrade.jin)
            return;

        Jungle_DailyCheck.INSTANCE.OnBtnGetRewordClick();

        signNum = Jungle_DailyCheck.INSTANCE.GetSignNum();
        签到次数.text = signNum.ToString();
        还差几天领大礼包.text = (7 - signNum).ToString();
        今日是否签到提示物体.SetActive(false);

        PitchYaopai.SetGoLevel(grade);
        Debug.Log("设置完成");
        // A slot's position in signInShowGos is its index into data.datas.
        int indexd = signInShowGos.IndexOf(PitchYaopai);
        data.datas[indexd].grade = grade;
        switch (grade)
        {
            case SignInShowGrade.def:    
                签到揍笨.SetActive(true);
                重新邹本.SetActive(false);
                无本退朝.SetActive(false);
                break;
            case SignInShowGrade.tong:   
                签到揍笨.SetActive(false);
                重新邹本.SetActive(true);
                无本退朝.SetActive(false);
                break;
            case SignInShowGrade.yin:    
                签到揍笨.SetActive(false);
                重新邹本.SetActive(true);
                无本退朝.SetActive(false);
                break;
            case SignInShowGrade.jin:    
                签到揍笨.SetActive(false);
                重新邹本.SetActive(true);
                无本退朝.SetActive(false);
                break;
            default:
                break;
        }

        // Every grade change rewrites the whole file.
        Save();
    }

    private void Save()
    {
        try
        {
            // FileMode.Create empties any existing file, so the file holds only the latest JSON of
            // data; a failure is only logged and data in memory stays as it is.
            using (StreamWriter file = new StreamWriter(new FileStream(Application.persistentDataPath + "/GameData.data", FileMode.Create)))
            {
                //这里被序列化
                file.Write(JsonUtility.ToJson(data));
                Debug.Log("保存了");
                file.Close();
            };
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private void Read()
    {
        try
        {
            // A missing file or bad JSON is only logged, and data keeps its current value: seven
            // def slots on a first run.
            using (StreamReader file = new StreamReader(File.Open(Application.persistentDataPath + "/GameData.data", FileMode.Open, FileAccess.Read)))
            {
                //被反序列化
                SigninData loaded = JsonUtility.FromJson<SigninData>(file.ReadToEnd());
                // If the JSON yields no object or no datas array, the defaults are kept.
                if (loaded != null && loaded.datas != null)
                {
                    data = loaded;
                }
                // The text is set only after a successful read.
                totiptest.text = "已读取到数据";
                file.Close();
            };
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}

/// <summary>
/// Serialized with JsonUtility; both the constructor and Empty build seven slots, all at def.
/// </summary>
[System.Serializable]
public class SigninData
{
    public YaopaiData[] datas;
    public SigninData()
    {
        datas = new YaopaiData[7];
        for (int i = 0; i < datas.Length; i++)
        {
            datas[i] = new YaopaiData();
        }
    }

    public void Empty()
    {
        datas = new YaopaiData[7];
        for (int i = 0; i < datas.Length; i++)
        {
            datas[i] = new YaopaiData();
        }
    }
}

/// <summary>
/// One slot's saved grade, def until set.
/// </summary>
[System.Serializable]
public class YaopaiData
{
    public SignInShowGrade grade;
    public YaopaiData() { grade = SignInShowGrade.def; }
}
