using UnityEngine;

/// <summary>
/// A level, loaded from Resources/Leve/N. 译义 holds each idiom's four characters followed by its meaning;
/// cheacks holds the 81 cells of the 9x9 board, row-major.
/// </summary>
public class LeveData : ScriptableObject
{
    public string[] 译义;
    public cheack[] cheacks;
}
