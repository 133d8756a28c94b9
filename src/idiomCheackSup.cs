/*
 * A clickable idiom tile: a pointer click calls the abstract ClickFun. selectBut passes itself to
 * GameLevelMgr.DecideDaan to check the answer. Hide and Show turn its Image and idiom_text off or
 * on without deactivating the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class idiomCheackSup : MonoBehaviour, IPointerClickHandler
{
    public Text idiom_text;
    public void OnPointerClick(PointerEventData eventData)
    {
        ClickFun();
    }

    public abstract void ClickFun();
}

public class selectBut: idiomCheackSup
{
    public override void ClickFun()
    {
        UnitySingleton<GameLevelMgr>.INSTANCE.DecideDaan(this);//验证是否正确
    }

    public void Hide()
    {
        GetComponent<Image>().enabled = false;
        idiom_text.enabled = false;
    }

    public void Show()
    {
        GetComponent<Image>().enabled = true;
        idiom_text.enabled = true;
    }
}
