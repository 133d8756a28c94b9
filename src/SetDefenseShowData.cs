/*
 * Shows a defense reward's sprite, name and level on this object's Image and on the Image of
 * 主游戏界面建筑. OneSet applies a reward at once. SetData stores a reward and fires the "kong" Animator
 * trigger, and SetImage then applies the stored reward one time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDefenseShowData: MonoBehaviour
{
    //设置this的数据
    Award curraward;
    public GameObject 主游戏界面建筑;
    public Text name;
    public Text leve;

    public void SetData(Award award)
    {
        curraward = award;
        GetComponent<Animator>().SetTrigger("kong");//点击设置空闲
    }

    public void OneSet(Award npc)
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>(StringData.DefensePath + npc.Npc_sprite);
        GetComponent<Image>().SetNativeSize();

        主游戏界面建筑.GetComponent<Image>().sprite = Resources.Load<Sprite>(StringData.DefensePath + npc.Npc_sprite);
        主游戏界面建筑.GetComponent<Image>().SetNativeSize();
        name.text = npc.Name;
        // The level is the reward's position in 防御奖励集合 plus one, so the first entry reads "Lv1"; a
        // reward missing from the list gets IndexOf -1 and reads "Lv0".
        leve.text = "Lv" + (UnitySingleton<AwardManager>.INSTANCE.防御奖励集合.IndexOf(npc) + 1);
    }

    public void SetImage()
    {
        if (curraward != null)
        {
            GetComponent<Image>().sprite = Resources.Load<Sprite>(StringData.DefensePath + curraward.Npc_sprite);
            GetComponent<Image>().SetNativeSize();

            主游戏界面建筑.GetComponent<Image>().sprite = Resources.Load<Sprite>(StringData.DefensePath + curraward.Npc_sprite);
            主游戏界面建筑.GetComponent<Image>().SetNativeSize();
            name.text = curraward.Name;
            leve.text = "Lv" + (UnitySingleton<AwardManager>.INSTANCE.防御奖励集合.IndexOf(curraward) + 1);
            // Clearing the stored reward makes further SetImage calls do nothing until SetData
            // stores another one.
            curraward = null;
        }
    }
}
