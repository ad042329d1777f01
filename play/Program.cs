using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The start: boots the game at Splash and takes a player's taps as typed commands, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameHost.Start();
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line == "quit")
                {
                    break;
                }
                try
                {
                    Console.WriteLine(Run(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            return 0;
        }

        /// <summary>Runs one command and returns what it shows.</summary>
        public static string Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
            switch (words[0])
            {
                case "scene":
                    return SceneManager.GetActiveScene().name;
                case "tree":
                    return Tree(rest.Length > 0 ? GameHost.Find(rest) : null);
                case "click":
                    return Click(rest);
                case "call":
                    return Call(words.Skip(1).ToArray());
                case "wait":
                    EngineLoop.Advance(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "ok";
                case "key":
                    Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    EngineLoop.Advance(0.5f);
                    return "ok";
                case "drag":
                    return Drag(words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
                default:
                    return "unknown command: " + words[0];
            }
        }

        private static string Tree(GameObject from)
        {
            var sb = new StringBuilder();
            var roots = from != null ? new[] { from } : EngineLoop.RootObjects().Where(g => g.activeInHierarchy).ToArray();
            foreach (GameObject root in roots)
            {
                Print(root.transform, 0, sb);
            }
            return sb.ToString().TrimEnd();
        }

        private static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            Text text = t.GetComponent<Text>();
            TMP_Text tmp = t.GetComponent<TMP_Text>();
            if (text != null || tmp != null)
            {
                sb.Append(" \"").Append(text != null ? text.text : tmp.text).Append('"');
            }
            Button button = t.GetComponent<Button>();
            if (button != null)
            {
                sb.Append(button.interactable ? " [button]" : " [button, disabled]");
            }
            Toggle toggle = t.GetComponent<Toggle>();
            if (toggle != null)
            {
                sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            }
            sb.AppendLine();
            for (int i = 0; i < t.childCount; i++)
            {
                Print(t.GetChild(i), depth + 1, sb);
            }
        }

        private static string Click(string name)
        {
            GameObject go = GameHost.Find(name);
            if (go == null)
            {
                return "no active object " + name;
            }
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
            }
            else if (toggle != null && toggle.interactable)
            {
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                return name + " can't be pressed";
            }
            EngineLoop.Advance(1f);
            return "ok";
        }

        /// <summary>
        /// call Script Method args: what a scene's button event would call. Scripts are found in the
        /// scene; a class with a static GetInstance() is reached through it.
        /// </summary>
        private static string Call(string[] args)
        {
            object target = GameHost.FindScript(args[0]);
            Type type = target?.GetType() ?? GameHost.GameAssembly.GetTypes().FirstOrDefault(t => t.Name == args[0]);
            if (type == null)
            {
                return "no script " + args[0];
            }
            target ??= type.GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes)?.Invoke(null, null);
            string[] values = args.Skip(2).ToArray();
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == args[1] && m.GetParameters().Length == values.Length
                    && m.GetParameters().All(p => p.ParameterType.IsPrimitive || p.ParameterType.IsEnum || p.ParameterType == typeof(string)));
            if (method == null || (target == null && !method.IsStatic))
            {
                return "no method " + args[0] + "." + (args.Length > 1 ? args[1] : "");
            }
            object[] parameters = method.GetParameters()
                .Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, values[i], true)
                    : Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture))
                .ToArray();
            object result = method.Invoke(method.IsStatic ? null : target, parameters);
            EngineLoop.Advance(1f);
            return result != null ? result.ToString() : "ok";
        }

        /// <summary>drag x1 y1 x2 y2: press at the first point, move to the second, release.</summary>
        private static string Drag(float[] p)
        {
            Input.SetMouse(new Vector3(p[0], p[1], 0), true);
            EngineLoop.Advance(0.1f);
            for (int i = 1; i <= 5; i++)
            {
                Input.SetMouse(new Vector3(p[0] + (p[2] - p[0]) * i / 5, p[1] + (p[3] - p[1]) * i / 5, 0), true);
                EngineLoop.RunFrame();
            }
            Input.SetMouse(new Vector3(p[2], p[3], 0), false);
            EngineLoop.Advance(0.5f);
            return "ok";
        }
    }
}
