/*
 * Main switches to the invariant culture so that numbers parse and print with a point, then starts
 * the first level and hands each line of standard input to Commands.Run until input ends. Run
 * splits a line into words and maps the first word to engine input, camera moves, waiting, or
 * inspection of an object. Only click, touch, key and wait advance frames. After each frame,
 * PrintLevel reports when a different level has come in.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: gives the stand-in the levels, loads level 0 and runs frames on commands read
/// from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Commands.Start();
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
    }
}

public static class Commands
{
    /// <summary>
    /// At 1/30 s per frame, "wait 1" rounds 1 / (1/30) to 30 frames.
    /// </summary>
    public const float FrameTime = 1 / 30f;
    // The loaded level's camera: it is gone once another level, or the same one again, is loaded.
    static Camera levelCamera;

    public static void Start()
    {
        Levels.Register();
        // Level 0 is built before any frame runs. PrintLevel reports it at once because
        // levelCamera is still unset.
        Engine.LoadLevel(0);
        PrintLevel();
    }

    public static void Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs of
        // spaces.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        // This lookup happens before the switch. In MainMenu there is no ARCamera, so move and
        // look hit a null reference, which is reported below.
        GameObject camera = GameObject.Find("ARCamera");
        try
        {
            switch (words[0])
            {
                // Input set here holds for one frame only, since the engine clears it at the end
                // of Frame.
                case "click": Engine.Click(new Vector2(number(1), number(2))); Frame(); break;
                case "touch": Engine.Touch(new Vector2(number(1), number(2))); Frame(); break;
                case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Frame(); break;
                case "move": camera.transform.position = new Vector3(number(1), number(2), number(3)); break;
                case "look": camera.transform.LookAt(Find(words[1]).transform); break;
                // "wait 0.5" gives 15 frames. Zero or a negative time gives none.
                case "wait": for (int i = (int)Math.Round(number(1) / FrameTime); i > 0; i--) Frame(); break;
                case "show": Show(Find(words[1])); break;
                case "gizmos": Engine.DrawGizmos(Find(words[1])); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
        {
            // Only these four exception types are reported this way, and reading goes on. Any
            // other exception leaves Main's loop.
            Console.WriteLine("cannot do '" + line.Trim() + "': " + e.Message);
        }
    }

    static void Frame()
    {
        Engine.Frame(FrameTime);
        PrintLevel();
    }

    static void PrintLevel()
    {
        // A destroyed Unity object converts to false, so this returns early while the same level
        // stays loaded. After a reload, Camera.main gives the new camera and the name is printed
        // once.
        if (levelCamera) return;
        levelCamera = Camera.main;
        Console.WriteLine("Loaded level " + Application.loadedLevelName);
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) throw new ArgumentException("no active object named " + name);
        return found;
    }

    // Each component with its public fields and properties, as the Inspector shows them.
    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + " (tag " + g.tag + ", layer " + g.layer + ")");
        foreach (Component c in g.transform.GetComponents<Component>())
        {
            string header = c.ToString();
            // The ToString text is added only when it says more than the full type name.
            Console.WriteLine("  " + c.GetType().Name + (header == c.GetType().FullName ? "" : ": " + header));
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
            {
                // Members declared on Component or Object are skipped, so only the component's own
                // state is listed.
                if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object)) continue;
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                // Indexers and write-only properties are skipped because they cannot be read
                // without arguments.
                if (f == null && (p == null || !p.CanRead || p.GetIndexParameters().Length > 0)) continue;
                Console.WriteLine("    " + m.Name + " = " + Format(f != null ? f.GetValue(c) : p.GetValue(c)));
            }
        }
    }

    static string Format(object value)
    {
        // A destroyed Unity object converts to false, so it prints as null just like a real null.
        if (value == null || value is UnityEngine.Object && !(UnityEngine.Object)value) return "null";
        if (value is Material) return value.ToString();
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
        // Arrays and lists print their items through Format recursively. A string is left out of
        // this branch even though it is enumerable.
        if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
