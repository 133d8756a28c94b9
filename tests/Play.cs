using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own save folder and a fresh scene, started as the host starts it, and plays through the
/// host's commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "idiom-test-" + Guid.NewGuid());

    protected Play()
    {
        Application.persistentDataPath = save;
        Restart();
    }

    public void Dispose()
    {
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }

    /// <summary>The program started again on the same save folder.</summary>
    protected static void Restart()
    {
        StandIn.Reset();
        Scene.Build();
        StandIn.Frame(Commands.Step);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static GameObject Go(string path) => Commands.Find(path);

    protected static string Text(string path) => Go(path).GetComponent<Text>().text;

    protected static bool Shown(string path) => Go(path).activeInHierarchy;

    /// <summary>Clicks the shown tray button that holds the character.</summary>
    protected static void Pick(string character)
    {
        Transform tray = Go("selectParent").transform;
        int i = Enumerable.Range(0, tray.childCount).First(k =>
            tray.GetChild(k).GetComponent<Image>().enabled && tray.GetChild(k).GetComponent<selectBut>().idiom_text.text == character);
        Run("click selectParent/" + i);
    }

    /// <summary>Fills the key cells in the order the level selects them.</summary>
    protected static void WinLevel(int level)
    {
        Run("call GameLevelMgr SetLeveData " + level);
        foreach (CheackBut key in GameLevelMgr.INSTANCE.keyCheackbut.ToList()) Pick(key.mycheack.idiomStr);
        Run("wait 2");
    }
}
