using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the 9x9 board. Key cells start blank and are filled from the tray; clicks go to
/// GameLevelMgr.KeyFun.
/// </summary>
public class CheackBut : idiomCheackSup
{
    public cheack mycheack;
    public int x;
    public int y;
    public bool isTrue;
    public bool isHave;
    public bool isWanCheng;

    public override void ClickFun()
    {
        UnitySingleton<GameLevelMgr>.INSTANCE.KeyFun(this);
    }

    /// <summary>
    /// An empty cell is hidden, an idiom cell shows its character, a key cell shows nothing and joins
    /// GameLevelMgr.keyCheackbut.
    /// </summary>
    public void SetCheackButData(cheack data)
    {
        mycheack = data;
        isTrue = false;
        isHave = false;
        isWanCheng = false;
        idiom_text.color = Color.black;
        GetComponent<Image>().color = Color.white;

        bool show = data.cheackEnum != cheackEnum.NULL;
        GetComponent<Image>().enabled = show;
        idiom_text.enabled = show;
        idiom_text.text = data.cheackEnum == cheackEnum.idiom ? data.idiomStr : "";
        if (data.cheackEnum == cheackEnum.key)
        {
            UnitySingleton<GameLevelMgr>.INSTANCE.keyCheackbut.Add(this);
        }
    }

    //选中
    public void SetKeySelect()
    {
        GetComponent<Image>().color = Color.yellow;
    }

    //取消选中
    public void RemveKeySelect()
    {
        GetComponent<Image>().color = Color.white;
    }

    //填错
    public void SetFalse()
    {
        idiom_text.color = Color.red;
    }

    //成语完成
    public void SetWanCheng()
    {
        GetComponent<Image>().color = Color.green;
    }

    /// <summary>
    /// Shows the finish effect over this cell, along the row or the column, for one second.
    /// </summary>
    public void 完成动效图(bool 横, Transform parent)
    {
        GameObject effect = Instantiate(UnitySingleton<GameLevelMgr>.INSTANCE.完成特效, parent);
        effect.transform.position = transform.position;
        effect.GetComponent<Animator>().SetTrigger(横 ? "横" : "竖");
        Destroy(effect, 1f);
    }
}
