using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host's part of the engine: loads the levels, turns each input line into one frame, and
/// prints the scene.
/// </summary>
public static class Game
{
    public const int seed = 1234;

    static readonly Regex send = new Regex(@"^([^.()+=]+)\.(\w+)(?:\((.*)\))?$");

    /// <summary>A new run at that level, with Random seeded and the game unpaused as a fresh process is.</summary>
    public static void Start(int level)
    {
        Host.Reset();
        Host.layerNames[0] = "Default";
        Host.layerNames[Scenes.playerLayer] = "Player";
        Player.paused = false;
        UnityEngine.Random.InitState(seed);
        Scenes.Build(level);
    }

    /// <summary>One frame with the line's words; a level that a script loaded is built at its end.</summary>
    public static void Frame(string line)
    {
        Host.RunFrame(() =>
        {
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                Apply(word);
        });
        if (Host.levelToLoad >= 0)
        {
            int level = Host.levelToLoad;
            Host.ClearScene();
            Scenes.Build(level);
        }
    }

    static void Apply(string word)
    {
        int equals = word.IndexOf('=');
        Match message = send.Match(word);
        if (equals > 0)
        {
            string name = word.Substring(0, equals);
            string text = word.Substring(equals + 1);
            int dot = name.LastIndexOf('.');
            if (dot < 0)
                Host.SetAxis(name, float.Parse(text, CultureInfo.InvariantCulture));
            else
                foreach (Component component in Find(name.Substring(0, dot)).GetComponents<Component>())
                {
                    FieldInfo field = component.GetType().GetField(name.Substring(dot + 1));
                    if (field != null)
                        field.SetValue(component, Convert.ChangeType(Value(text), field.FieldType, CultureInfo.InvariantCulture));
                }
        }
        else if (message.Success)
        {
            Find(message.Groups[1].Value).SendMessage(message.Groups[2].Value, message.Groups[3].Success ? Value(message.Groups[3].Value) : null);
        }
        else if (word.IndexOfAny(new[] { '+', '-' }) > 0)
        {
            string[] paths = word.Split('+', '-');
            Collider2D a = Find(paths[0]).GetComponent<Collider2D>();
            Collider2D b = Find(paths[1]).GetComponent<Collider2D>();
            if (word.Contains('+'))
                Host.Touch(a, b);
            else
                Host.Part(a, b);
        }
        else
        {
            Host.Press(word);
        }
    }

    /// <summary>A bool, a number or an object's path.</summary>
    static object Value(string text)
    {
        if (bool.TryParse(text, out bool flag))
            return flag;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
            return number;
        return Find(text);
    }

    public static GameObject Find(string path)
    {
        foreach (GameObject go in Host.objects)
            if (Path(go) == path)
                return go;
        throw new ArgumentException("No object at " + path);
    }

    public static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }

    /// <summary>Each active object by path with its position, and the public fields and properties of its components.</summary>
    public static string Dump()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject go in Host.objects)
        {
            if (!go.activeInHierarchy)
                continue;
            text.AppendLine(Path(go) + " " + go.transform.position);
            foreach (Component component in go.GetComponents<Component>())
            {
                if (component is Transform)
                    continue;
                const BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                Type type = component.GetType();
                foreach (FieldInfo field in type.GetFields(declared))
                    text.AppendLine("  " + type.Name + "." + field.Name + " = " + Show(field.GetValue(component)));
                foreach (PropertyInfo property in type.GetProperties(declared))
                    text.AppendLine("  " + type.Name + "." + property.Name + " = " + Show(property.GetValue(component)));
            }
        }
        return text.ToString();
    }

    static string Show(object value)
    {
        if (value == null)
            return "null";
        if (value is UnityEngine.Object obj)
            return obj ? obj.name : "null";
        return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
    }
}
