using System;

/// <summary>
/// One board cell of a level: its character and whether it is empty, shown or a key to fill.
/// </summary>
[Serializable]
public class cheack
{
    public string idiomStr;
    public cheackEnum cheackEnum;
}
