// The start: plays Unity's part. It registers the scene builders, loads StartScreen and reads typed
// commands from standard input, one a line, until the input ends or the game quits:
//   call Type[@object|#index].Method [args]   what a click on an NGUI button does
//   raise EventX [args]                      an EVENT, as the game's doors, keys, coins and traps raise it
//   hold Axis value | release Axis           the player's keys on an input axis
//   wait seconds                             frames of 1/60 s
//   load Scene                               loads a scene by name
//   labels                                   the visible labels
//   print Type[@object|#index][.member]      a value, or all of a type's own
//   set Type[@object|#index].member value     what the player types into a field
// With --offline the GameSparks backend does not answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Main(string[] args)
    {
        GS.Available = !args.Contains("--offline");
        Scenes.Register();
        SceneManager.LoadScene("StartScreen");
        Engine.Step();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string scene = SceneManager.GetActiveScene().name;
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            if (SceneManager.GetActiveScene().name != scene) Console.WriteLine("  (scene " + SceneManager.GetActiveScene().name + ")");
        }
    }

    public static void Run(string line)
    {
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        switch (words[0])
        {
            case "call":
                Call(words[1], words.Skip(2).ToList());
                break;
            case "raise":
                Invoke(typeof(EVENT), null, words[1], words.Skip(2).ToList());
                Engine.Step();
                break;
            case "hold":
                Input.SetAxis(words[1], Parse<float>(words[2]));
                Engine.Step();
                break;
            case "release":
                Input.SetAxis(words[1], 0f);
                Engine.Step();
                break;
            case "wait":
                Engine.Run(Parse<float>(words[1]));
                break;
            case "load":
                SceneManager.LoadScene(words[1]);
                Engine.Step();
                break;
            case "labels":
                foreach (var label in Engine.sceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<UILabel>()).Where(l => l.enabled))
                    Console.WriteLine("  " + label.transform.parent?.name + "/" + label.name + ": " + label.text.Replace("\n", " "));
                break;
            case "print":
                Print(words[1]);
                break;
            case "set":
                int dot = words[1].LastIndexOf('.');
                var instance = Target(words[1].Substring(0, dot), out var type);
                var member = type.GetMember(words[1].Substring(dot + 1), All).First();
                if (member is FieldInfo field) field.SetValue(instance, Value(words[2], field.FieldType));
                else ((PropertyInfo)member).SetValue(instance, Value(words[2], ((PropertyInfo)member).PropertyType));
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static void Call(string target, List<string> args)
    {
        int dot = target.LastIndexOf('.');
        var instance = Target(target.Substring(0, dot), out var type);
        var button = (instance as Component)?.GetComponent<UIButton>();
        if (button != null && !button.enabled)
        {
            Console.WriteLine("  (the button is disabled)");
            return;
        }
        Invoke(type, instance, target.Substring(dot + 1), args);
        Engine.Step();
    }

    static void Invoke(Type type, object instance, string name, List<string> args)
    {
        var method = type.GetMethods(All).First(m => m.Name == name);
        var parameters = method.GetParameters();
        var values = new object[parameters.Length];
        for (int i = 0, next = 0; i < parameters.Length; i++)
        {
            var p = parameters[i].ParameterType;
            values[i] = p == typeof(object) ? null
                : typeof(EventArgs).IsAssignableFrom(p) ? Fields(p, args.Skip(next).ToList())
                : next < args.Count ? Value(args[next++], p)
                : parameters[i].HasDefaultValue ? parameters[i].DefaultValue : p == typeof(Action) ? Value(null, p) : null;
        }
        method.Invoke(instance, values);
    }

    /// <summary>An event's arguments, their public fields given in order.</summary>
    static object Fields(Type type, List<string> args)
    {
        var e = Activator.CreateInstance(type);
        var fields = type.GetFields();
        for (int i = 0; i < fields.Length && i < args.Count; i++) fields[i].SetValue(e, Value(args[i], fields[i].FieldType));
        return e;
    }

    static object Value(string word, Type type)
    {
        if (type == typeof(string)) return word;
        if (type.IsEnum) return Enum.Parse(type, word);
        if (type == typeof(Action)) return (Action)(() => Console.WriteLine("  (done)"));
        if (type == typeof(List<GameObject>)) return Engine.sceneObjects.Where(o => o.tag == word).ToList();
        if (type == typeof(GameObject)) return Engine.sceneObjects.First(o => o.name == word);
        if (typeof(Component).IsAssignableFrom(type)) return Engine.sceneObjects.First(o => o.name == word).GetComponents<Component>().First(type.IsInstanceOfType);
        if (type == typeof(Color)) return typeof(Color).GetProperty(word).GetValue(null);
        if (type != typeof(Vector3) && type != typeof(Vector2)) return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        var n = word.Split(',').Select(Parse<float>).Concat(new float[3]).ToArray();
        return type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : (object)new Vector2(n[0], n[1]);
    }

    static T Parse<T>(string word) => (T)Convert.ChangeType(word, typeof(T), CultureInfo.InvariantCulture);

    /// <summary>Type alone is its static members or the first active component of that type;
    /// @object picks the component on that object, #index the nth active one.</summary>
    static object Target(string spec, out Type type)
    {
        var match = Regex.Match(spec, "^([^@#]+)(?:@([^#]+))?(?:#(\\d+))?$");
        string typeName = match.Groups[1].Value, objectName = match.Groups[2].Success ? match.Groups[2].Value : null;
        type = typeof(GUIStartScreen).Assembly.GetType(typeName) ?? typeof(GUIStartScreen).Assembly.GetType("UnityEngine." + typeName)
            ?? throw new ArgumentException("no type " + typeName);
        var objects = Engine.sceneObjects.Where(o => objectName == null ? o.activeInHierarchy : o.name == objectName);
        if (type == typeof(GameObject)) return objects.First();
        var found = objects.SelectMany(o => o.GetComponents<Component>()).Where(type.IsInstanceOfType).ToList();
        if (found.Count == 0) return null;
        return found[match.Groups[3].Success ? int.Parse(match.Groups[3].Value) : 0];
    }

    static void Print(string spec)
    {
        int dot = spec.IndexOf('.');
        var instance = Target(dot < 0 ? spec : spec.Substring(0, dot), out var type);
        var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | (instance == null ? 0 : BindingFlags.Instance);
        var members = type.GetMembers(flags | (dot < 0 ? BindingFlags.DeclaredOnly : 0))
            .Where(m => (dot < 0 ? !m.Name.StartsWith("_") && !m.Name.Contains("<") : m.Name == spec.Substring(dot + 1)) && (m is FieldInfo || (m is PropertyInfo p && p.GetIndexParameters().Length == 0)));
        foreach (var member in members)
        {
            var value = member is FieldInfo f ? f.GetValue(instance) : ((PropertyInfo)member).GetValue(instance);
            Console.WriteLine("  " + member.Name + " = " + Show(value));
        }
    }

    static string Show(object value) =>
        value is UnityEngine.Object o ? o.name : value is string || !(value is IEnumerable list) ? value?.ToString() ?? "null"
        : "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
}
