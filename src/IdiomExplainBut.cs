/*
 * A click on its Button shows currIdiomExplain, read at click time, in a tip as idiom：meaning.
 */
using UnityEngine;
using UnityEngine.UI;

public class IdiomExplainBut : MonoBehaviour
{
    public IdiomExplain currIdiomExplain;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            Totip.ShwoTotip(currIdiomExplain.idiom + "：" + currIdiomExplain.meaning);
        });
    }
}
