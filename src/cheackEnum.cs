public enum cheackEnum
{
    /// <summary>
    /// Declared first, so empty is the default value of any unset cheackEnum.
    /// </summary>
    empty,
    idiom,
    key
}
