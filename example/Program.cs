using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: starts the game at "MainScreen" and reads commands, one a line, from a file or the
/// standard input. See README.md for the command list.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scenes.Start();
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Console.WriteLine(Run(words));
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        if (Engine.QuitRequested) Console.WriteLine("The game has quit.");
        return 0;
    }

    static GameObject Object(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Carries out one command and gives what it has to say.</summary>
    public static string Run(string[] w)
    {
        switch (w[0])
        {
            case "call":
                return Call(Object(w[1]), w[2], w.Length > 3 ? w[3] : null);
            case "set":
                GameObject target = Object(w[1]);
                Slider slider = target.GetComponent<Slider>();
                if (slider != null) slider.value = Number(w[2]);
                else target.GetComponent<InputField>().text = w[2];
                return "> " + Scenes.Describe(target);
            case "down":
            case "drag":
            case "up":
                Scenes.Pointer(Object(w[1]), w[0], new Vector2(Number(w[2]), Number(w[3])), w.Length > 4 ? int.Parse(w[4]) : -1);
                return "> " + w[0] + " " + w[1];
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                return "> key " + w[1];
            case "wait":
                Engine.Run(Number(w[1]));
                return string.Format(CultureInfo.InvariantCulture, "> time {0:0.00} s, scene {1}", Time.unscaledTime, Engine.SceneName);
            case "show":
                return w.Length > 1 ? Scenes.Describe(Object(w[1])) : Scenes.Show();
            case "prefs":
                string text = "";
                foreach (var kv in Engine.Prefs) text += kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture) + "\n";
                return text.TrimEnd();
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    /// <summary>What a button's OnClick does: the public method of that name on one of the object's scripts.</summary>
    static string Call(GameObject go, string method, string arg)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
                object[] values = null;
                if (arg != null)
                {
                    Type t = ps[0].ParameterType;
                    object v = t == typeof(GameObject) ? Object(arg) : t == typeof(char) ? arg[0] : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
                    values = new[] { v };
                }
                m.Invoke(c, values);
                return "> " + c.GetType().Name + "." + method;
            }
        }
        throw new ArgumentException(go.name + " has no method " + method);
    }
}
