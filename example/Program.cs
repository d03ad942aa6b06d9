// The host: does what the engine's player does for the game. It starts the game, runs frames and reads one
// command a line from standard input (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Set by Application.quitting. The read loop checks it before each line, so a quit stops input
    /// at the next command.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        // Subscribed before Boot, so a quit raised while the game starts is caught too.
        Application.quitting += () => quit = true;
        Player.Boot(Assembly.Load("Game"));
        // Runs 0.1 s of game before the first command is read, as "wait" does.
        Player.Run(0.1f);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped and not echoed.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            // The limit of 4 keeps the rest of the line, spaces included, in the fourth word:
            // "send Score SetText hello world" gives w[3] = "hello world". A missing word or bad
            // number throws, and its base message is printed before the loop goes on.
            try { Run(line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); }
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same in every locale.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Commands that return (wait, show, help) run no frame of their own. The others act and then
    /// run one Player.Frame, so their effects show before the next command.
    /// </summary>
    public static void Run(string[] w)
    {
        switch (w[0])
        {
            case "wait": Player.Run(Num(w[1])); return;
            // The words after the target are joined back with single spaces into one argument.
            case "click": Click(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
            case "down":
            // Both share one call, and the flag is true only for down.
            case "up": UnityEngine.Pointer.Touch(Num(w[1]), Num(w[2]), w[0] == "down"); break;
            case "key": UnityEngine.Pointer.Key(Enum.Parse<KeyCode>(w[1])); break;
            case "send":
                var target = GameObject.Find(w[1]);
                // With no fourth word, an empty string is sent.
                if (target) target.SendMessage(w[2], w.Length > 3 ? w[3] : "");
                else Console.WriteLine("nothing named " + w[1]);
                break;
            case "touch":
                GameObject a = Named(w[1]), b = Named(w[2]);
                if (a && b) Player.Touch(a, b);
                break;
            case "show": Show(); return;
            default: Console.WriteLine("commands: wait S | click NAME.Method [ARG] | down X Y | up X Y | key K | send OBJECT Method TEXT | touch A B | show"); return;
        }
        Player.Frame();
    }

    /// <summary>The visible objects with the names that click and touch take: a repeated name gets #2, #3, ...</summary>
    static List<(string name, GameObject obj)> Visible()
    {
        // Counts each name as it is met, in Player.Objects order.
        var seen = new Dictionary<string, int>();
        var list = new List<(string, GameObject)>();
        foreach (var g in Player.Objects.Where(g => g.activeInHierarchy))
        {
            // For A, A, B this gives A, A#2, B.
            seen[g.name] = seen.TryGetValue(g.name, out int n) ? n + 1 : 1;
            list.Add((seen[g.name] == 1 ? g.name : g.name + "#" + seen[g.name], g));
        }
        return list;
    }

    /// <summary>An object by its shown name, or the one visible object holding a script of that type.</summary>
    static GameObject Named(string name)
    {
        var visible = Visible();
        var found = visible.Where(v => v.name == name).Select(v => v.obj).ToList();
        // Script type names are tried only when no shown name matches.
        if (found.Count == 0) found = visible.Where(v => Scripts(v.obj).Any(c => c.GetType().Name == name)).Select(v => v.obj).ToList();
        if (found.Count == 1) return found[0];
        // On several matches, their shown names are listed, e.g. A, A#2, so one can be picked.
        Console.WriteLine(found.Count == 0 ? "nothing named " + name + " is on screen" : "several " + name + ": " + string.Join(", ", visible.Where(v => found.Contains(v.obj)).Select(v => v.name)));
        return null;
    }

    static IEnumerable<Component> Scripts(GameObject g) => g.GetComponents<Component>().Where(c => !(c is Transform));

    /// <summary>A button press: a public method of a script on a visible object, or a toggle ticked (isOn true) or not.</summary>
    static void Click(string target, string arg)
    {
        // LastIndexOf lets the object name contain dots. A target with no dot gives -1, so
        // Substring throws and the loop prints the message.
        int dot = target.LastIndexOf('.');
        string name = target.Substring(0, dot), member = target.Substring(dot + 1);
        var obj = Named(name);
        if (!obj) return;
        // A method matches only with 0 parameters and no argument, or 1 parameter and one
        // argument.
        int args = arg == null ? 0 : 1;
        // A script whose type name is the given name comes first, so a name found by script type
        // clicks that script.
        foreach (var c in Scripts(obj).OrderBy(c => c.GetType().Name == name ? 0 : 1))
        {
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == member && !x.IsSpecialName && x.GetParameters().Length == args);
            if (m != null)
            {
                // The text is converted to the parameter's type. An exception inside the method is
                // logged and does not end the command.
                try { m.Invoke(c, args == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
            // Tried per component after its methods, since isOn is a property.
            if (c is Toggle t && member == "isOn" && arg != null) { t.isOn = bool.Parse(arg); return; }
        }
        Console.WriteLine(name + " has no " + member + (args == 1 ? " taking one value" : ""));
    }

    static object Convert(string s, Type t) =>
        t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);

    static void Show()
    {
        var canvas = GameObject.Find("Canvas");
        // Active direct children of Canvas, in sibling order.
        if (canvas) Console.WriteLine("views: " + string.Join(" > ", Enumerable.Range(0, canvas.transform.childCount)
            .Select(canvas.transform.GetChild).Where(t => t.gameObject.activeInHierarchy).Select(t => t.name)));
        foreach (var (name, g) in Visible())
        {
            var parts = new List<string>();
            var scripts = Scripts(g).OfType<MonoBehaviour>().Select(s => s.GetType().Name).ToList();
            if (scripts.Count > 0) parts.Add("[" + string.Join(", ", scripts) + "]");
            var text = g.GetComponent<Text>();
            // Newlines are escaped so each object stays on one output line.
            if (text != null && text.text.Length > 0) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            var image = g.GetComponent<Image>();
            // overrideSprite is taken over sprite when set.
            if (image != null && (image.overrideSprite ?? image.sprite) != null) parts.Add("image " + (image.overrideSprite ?? image.sprite).name);
            // Shown only below 1, with two decimals.
            if (image != null && image.fillAmount < 1) parts.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            var toggle = g.GetComponent<Toggle>();
            if (toggle != null) parts.Add("isOn " + toggle.isOn);
            if (g.GetComponent<Collider2D>() != null) parts.Add("(touch)");
            // TrimEnd drops the trailing space when parts is empty.
            Console.WriteLine(("  " + name + " " + string.Join(" ", parts)).TrimEnd());
        }
    }
}
