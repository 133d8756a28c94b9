/*
 * Resource path prefixes for sprites; NpcPath reads the "country" PlayerPrefs value (default "Wu")
 * once, when the class is first used.
 */
using UnityEngine;
public static class StringData
{
    //玩家选择国家字符串
    static string Country = "country";
    //国家路径
    public static string NpcPath = "Npc/Sprite/" + PlayerPrefs.GetString(Country, "Wu") + "/";
    //防御地址
    public static string DefensePath = "Npc/Sprite/defense/";
}
