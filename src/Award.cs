/*
 * A defence award in AwardManager's list: a name and a sprite name.
 */
using System;

[Serializable]
public class Award
{
    public string Name;
    public string Npc_sprite;
}
