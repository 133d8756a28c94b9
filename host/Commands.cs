// The host's commands, one a line, each followed by one frame: what a player or an inspector-wired button does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Seconds in one simulated frame. Each command ends with one frame of this length, and wait
    /// turns its seconds into frames of it.
    /// </summary>
    public const float Step = 0.02f;

    public static void Run(string line)
    {
        // Repeated spaces give no empty words, so a blank line returns before any frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            // If a case's when-guard fails, the line falls to default and prints unknown command.
            // For example, click with no path does this.
            case "call" when words.Length >= 3: Call(words[1], words[2], words.Skip(3).ToArray()); break;
            case "click" when words.Length == 2: Click(words[1]); break;
            // A word that is not a number or a KeyCode name throws here. Program catches the
            // exception and prints its message.
            case "mouse" when words.Length == 2: StandIn.MouseDown(int.Parse(words[1])); break;
            case "key" when words.Length == 2: StandIn.KeyDown(Enum.Parse<KeyCode>(words[1])); break;
            case "wait" when words.Length == 2:
                // The loop runs one frame fewer than seconds divided by Step, because the frame
                // after the switch completes the count. For wait 0.1, that gives 5, so the loop
                // runs i = 5 down to 2 (four frames), then one more. A wait of zero or less still
                // gets the closing frame.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i > 1; i--) StandIn.Frame(Step);
                break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        StandIn.Frame(Step);
    }

    /// <summary>An object by name (active or not) or by a path whose later parts are child names or numbers.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // With duplicate names, the first object SceneObjects lists wins. Only the later parts of
        // the path can pick among children.
        GameObject go = StandIn.SceneObjects().FirstOrDefault(o => o.name == parts[0]);
        foreach (string part in parts.Skip(1))
        {
            if (go == null) return null;
            Transform t = go.transform;
            // A name is tried before a number, so a child named 3 wins over the fourth child.
            // Board cells are named by their index, so both lookups agree there. A number out of
            // range gives null.
            Transform child = t.Find(part) ?? (int.TryParse(part, out int i) && i >= 0 && i < t.childCount ? t.GetChild(i) : null);
            go = child?.gameObject;
        }
        if (go == null) Console.WriteLine("no object named " + path);
        return go;
    }

    static void Call(string name, string method, string[] args)
    {
        GameObject go = Find(name);
        if (go == null) return;
        foreach (object target in new object[] { go }.Concat(go.GetComponents<Component>()))
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method))
            {
                ParameterInfo[] ps = m.GetParameters();
                // Skips overloads that need fewer words than given or would leave a required
                // parameter unfilled. M(int a, int b = 2) takes one or two words.
                if (args.Length > ps.Length || ps.Skip(args.Length).Any(p => !p.IsOptional)) continue;
                object[] values = new object[ps.Length];
                try
                {
                    for (int i = 0; i < ps.Length; i++)
                    {
                        // Words convert with invariant culture, so 0.5 parses in any locale.
                        // Missing optional parameters take their declared defaults. A type that
                        // Convert cannot make from a string throws InvalidCastException.
                        values[i] = i < args.Length ? Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture) : ps[i].DefaultValue;
                    }
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException)
                {
                    // Only a failed conversion moves on to the next overload. An
                    // OverflowException, such as 99999999999 for an int, is not caught and reaches
                    // Program.
                    continue;
                }
                // The first overload whose words all convert is the only one invoked. An exception
                // inside it arrives wrapped, and Program prints the inner message.
                m.Invoke(target, values);
                return;
            }
        }
        Console.WriteLine("no method " + method + " on " + name);
    }

    /// <summary>A player's click: only on what is shown.</summary>
    static void Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) return;
        Image image = go.GetComponent<Image>();
        // Only the object's own Image is checked. A disabled Image on a parent does not hide it.
        if (!go.activeInHierarchy || (image != null && !image.enabled))
        {
            Console.WriteLine(path + " is not shown");
            return;
        }
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            // A Button wins: pointer click handlers on the same object are then not called.
            button.onClick.Invoke();
            return;
        }
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            // Each handler gets a new, empty event. With no handlers, the click does nothing and
            // prints nothing.
            handler.OnPointerClick(new PointerEventData());
        }
    }

    static void Show()
    {
        foreach (GameObject go in StandIn.SceneObjects().Where(o => o.activeInHierarchy))
        {
            var parts = new List<string>();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "")
            {
                // Colours print only when they differ from the default: black for text, white for
                // images. These are the colours CheackBut resets its cells to.
                parts.Add("\"" + text.text + "\"" + (text.color.Equals(Color.black) ? "" : " " + text.color));
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                parts.Add("image " + (image.sprite?.name ?? "-") + (image.color.Equals(Color.white) ? "" : " " + image.color));
            }
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) parts.Add("slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            Animator animator = go.GetComponent<Animator>();
            if (animator?.LastTrigger != null) parts.Add("trigger " + animator.LastTrigger);
            foreach (AudioSource source in go.GetComponents<AudioSource>())
            {
                parts.Add("audio " + (source.clip?.name ?? "-") + (source.isPlaying ? " playing" : " stopped") + " volume " + source.volume.ToString(CultureInfo.InvariantCulture));
            }
            if (parts.Count > 0) Console.WriteLine(PathOf(go.transform) + "  " + string.Join("  ", parts));
        }
    }

    /// <summary>The names from the root down; a child whose name its siblings share is given by its number.</summary>
    static string PathOf(Transform t)
    {
        if (t.parent == null) return t.gameObject.name;
        Transform p = t.parent;
        int same = Enumerable.Range(0, p.childCount).Count(i => p.GetChild(i).gameObject.name == t.gameObject.name);
        int index = Enumerable.Range(0, p.childCount).First(i => p.GetChild(i) == t);
        // If two siblings are both named Text, each prints as its index, which Find reads back as
        // a child number. A unique name prints as itself.
        return PathOf(p) + "/" + (same > 1 ? index.ToString() : t.gameObject.name);
    }
}
