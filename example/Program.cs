// The start: plays the host. It loads the scene named by its argument (index or name), then
// reads typed commands, one a line, and prints what a player would see or hear.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Scenes are registered and the output hook set before Host.Start, so the chosen scene's
    /// builder exists and reports reach the console. One Host.Frame runs before any command is
    /// read. Reading stops at end of input or when Command returns false, then Host.Quit runs; the
    /// exit code is always 0.
    /// </summary>
    public static int Main(string[] args)
    {
        Scenes.Register();
        Host.reported = Console.WriteLine;
        // With no argument scene 0 is loaded. "3" parses as an index, while "Bar" is not an
        // integer and is looked up through Host.SceneIndex.
        string scene = args.Length > 0 ? args[0] : "0";
        Host.Start(int.TryParse(scene, out int index) ? index : Host.SceneIndex(scene));
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
        Host.Quit();
        return 0;
    }

    /// <summary>
    /// Runs one typed command; false on quit.
    /// </summary>
    public static bool Command(string line)
    {
        // Null separators with RemoveEmptyEntries split on any run of whitespace, so "click
        // Pause" gives two words. A blank line gives none and is skipped.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // The second word is looked up as an object name for every command. Point, key and wait
        // use it as a number or key name instead, so a failed lookup is an error only for the
        // other commands. A one-word command gets a null target, which show reads as the whole
        // scene.
        GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
        if (target == null && words.Length > 1 && words[0] != "point" && words[0] != "key" && words[0] != "wait")
        {
            Console.WriteLine("no object " + words[1]);
            return true;
        }
        // Errors from bad arguments are reported and the loop goes on. For example, "point 3"
        // reaches words[2] and throws IndexOutOfRangeException, and a bad number throws
        // FormatException. Only SystemException and types derived from it are caught.
        try
        {
            return Run(words, target);
        }
        catch (SystemException error)
        {
            Console.WriteLine("bad command: " + line + " (" + error.Message + ")");
            return true;
        }
    }

    /// <summary>
    /// Returns false only for quit; every other case, including an unknown word, keeps the loop
    /// going.
    /// </summary>
    static bool Run(string[] words, GameObject target)
    {
        switch (words[0])
        {
            case "click":
                Host.Click(target);
                break;
            case "point":
                Host.Point(new Vector3(Number(words[1]), Number(words[2]), 0));
                break;
            case "hover":
                Host.Hover(target);
                break;
            case "enter":
                Host.Enter(target);
                break;
            case "exit":
                Host.Exit(target);
                break;
            case "key":
                // The direction gets "Arrow" appended and is parsed ignoring case, so "key up 0.5"
                // holds KeyCode.UpArrow, with 0.5 passed to HoldKey.
                Host.HoldKey(Enum.Parse<KeyCode>(words[1] + "Arrow", true), Number(words[2]));
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "add":
                // Words after the type name are field=value pairs. One Host.Frame follows each
                // add, as after loading in Main.
                Add(target, words[2], words.Skip(3).ToArray());
                Host.Frame();
                break;
            case "show":
                Show(target, "");
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// Gets or adds the component a missing prefab would hold, and sets its public fields.
    /// </summary>
    static void Add(GameObject target, string typeName, string[] fields)
    {
        // The game's assembly (the one holding HeiManager) is searched first by full name, then
        // UnityEngine. So "SpriteRenderer" resolves to UnityEngine.SpriteRenderer unless the game
        // declares a type of that name.
        Type type = typeof(HeiManager).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
        if (type == null)
        {
            Console.WriteLine("no type " + typeName);
            return;
        }
        // Each pair splits at its first '=' only, so a value may itself contain '='. An unknown
        // field name makes GetField return null, and a pair with no '=' has no pair[1]. Both
        // throw, and Command reports the error.
        Action<Component> setup = component =>
        {
            foreach (string[] pair in fields.Select(field => field.Split('=', 2)))
            {
                FieldInfo field = type.GetField(pair[0]);
                field.SetValue(component, Value(field.FieldType, pair[1]));
            }
        };
        // A component of that type already on the target is updated in place; otherwise the setup
        // is handed to AddComponent with the new type.
        Component existing = Host.Existing(target, type);
        if (existing != null)
        {
            setup(existing);
        }
        else
        {
            target.AddComponent(type, setup);
        }
    }

    /// <summary>
    /// Converts a field's text by its declared type, recursing for arrays. For example, "A;B" for a
    /// GameObject[] gives two objects found by name, and "1,2" for a Vector3 gives (1,2,0).
    /// Component-typed fields take the named object's component of that type. Anything else goes to
    /// Convert.ChangeType, which throws for types it cannot reach.
    /// </summary>
    static object Value(Type type, string text)
    {
        if (type.IsArray)
        {
            string[] items = text.Split(';');
            Array values = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                values.SetValue(Value(type.GetElementType(), items[i]), i);
            }
            return values;
        }
        if (type == typeof(Vector3))
        {
            float[] xyz = text.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0);
        }
        if (type == typeof(GameObject))
        {
            return Host.Find(text);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Host.Existing(Host.Find(text), type);
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any system locale.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The objects below target (the whole scene without one): active or not, sprite and its colour
    /// if not white, position.
    /// </summary>
    static void Show(GameObject target, string indent)
    {
        // A null target lists every root from Host.Roots at the same indent.
        if (target == null)
        {
            foreach (GameObject root in Host.Roots())
            {
                Show(root, indent);
            }
            return;
        }
        // The colour is printed only when it is not white. The world position is printed only when
        // the local position is non-zero, so an object on its parent's pivot prints no position.
        SpriteRenderer renderer = (SpriteRenderer)Host.Existing(target, typeof(SpriteRenderer));
        string sprite = renderer == null || renderer.sprite == null ? ""
            : " sprite " + renderer.sprite.name + (renderer.color.Equals(Color.white) ? "" : " colour " + renderer.color);
        Console.WriteLine(indent + target.name + (target.activeSelf ? "" : " (inactive)") + sprite
            + (target.transform.localPosition != Vector3.zero ? " at " + target.transform.position : ""));
        // Each level of depth adds two spaces of indent.
        foreach (GameObject child in Host.Children(target).ToList())
        {
            Show(child, indent + "  ");
        }
    }
}
