using UnityEngine;

public static class LoadDate
{
    /// <summary>
    /// The lines of the text asset Resources/name, split at each newline.
    /// </summary>
    public static string[] Load(string name)
    {
        return Resources.Load<TextAsset>(name).text.Split('\n');
    }
}
