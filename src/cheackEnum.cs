public enum cheackEnum
{
    /// <summary>
    /// Declared first, so NULL is the default value of any unset cheackEnum.
    /// </summary>
    NULL,
    idiom,
    key
}
