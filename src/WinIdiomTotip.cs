/*
 * Rebuilds the idiom list under paran by deleting its old entries, adding one entry per idiom
 * showing its four characters, and attaching a meaning from the hanyi line whose first four
 * characters match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinIdiomTotip : MonoBehaviour
{
    public Transform paran;
    public GameObject idiomObj;

    public void SetIdiom(List<Idiom> idioms,string[] hanyi) {
        // 1 创建初始化Transfrom 2 或者销毁 手动查找 优先销毁

        for (int i = 0; i < paran.childCount; i++)
        {
            // Unity's Destroy is deferred until the end of the frame, so childCount stays stable
            // while this loop runs.
            Destroy(paran.GetChild(i).gameObject);
        }

        // 生成所有的成语
        foreach (var item in idioms)
        {
            Transform newIdiom = Instantiate(idiomObj).transform;
            newIdiom.SetParent(paran, false);
            string currp = item.idiom[0].mycheack.idiomStr + item.idiom[1].mycheack.idiomStr + item.idiom[2].mycheack.idiomStr + item.idiom[3].mycheack.idiomStr;
            newIdiom.GetChild(0).GetComponent<Text>().text = currp;

            //读取成语对应的含义
            foreach (var hy in hanyi)
            {
                if (hy != null && hy != "" && hy.Length >= 4) {
                    string curridiom = hy.Substring(0, 4);
                    // A later matching line overwrites an earlier one, and an entry with no match
                    // keeps the prefab's value.
                    if (curridiom.Contains(currp)) {
                        string currhanyi = hy.Substring(4);
                        newIdiom.GetComponent<IdiomExplainBut>().currIdiomExplain = new IdiomExplain(curridiom, currhanyi);
                    }
                }
            }
        }

    }
}
