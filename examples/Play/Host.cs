// The host's part, which Unity plays in the game: starts in the title screen, runs the frames and
// takes typed commands, one a line, until quit, the end of input or the game quitting.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const string Commands = "press KEY | release KEY | click METHOD [N] | move NAME X Y | wait SECONDS | show [NAME] | quit";

    public static void Main()
    {
        // Sets the invariant culture for this thread and as the default for others, so float.Parse
        // in move and wait reads "0.5" with a dot, and Show prints numbers with dots, whatever the
        // machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Load("TitleScreen");
        Console.WriteLine("Scene TitleScreen. Commands: " + Commands);
        string line;
        // quitting is tested before each read, so once a command makes the game quit, the loop
        // ends without waiting for input; the end of input (ReadLine gives null) and a line that
        // trims to "quit" also end it.
        while (!Engine.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                // Handlers run through reflection, whose Invoke wraps a thrown exception in a
                // TargetInvocationException, so the inner one carries the script's own message;
                // bad keys, bad numbers and missing words throw directly and land here too, and
                // the loop goes on.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    // Carries out one command and returns what it prints.
    public static string Run(string line)
    {
        // Empty entries are dropped, so doubled spaces don't shift the arguments, and a blank line
        // gives no words, which the null case answers with nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var scene = Engine.scene;
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "press":
                Input.Press(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "release":
                Input.Release(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "click":
                if (!Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0))
                    return "nothing in this scene handles " + words[1] + "\n";
                break;
            case "move":
                Scenes.Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0);
                break;
            case "wait":
                // Seconds become fixed steps: "wait 1" runs 1 / 0.02 = 50 frames, while "wait
                // 0.001" rounds 0.05 to 0 and runs none; the loop also stops as soon as the game
                // quits.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.FixedStep); i > 0 && !Engine.quitting; i--)
                    Engine.Frame();
                break;
            case "show":
                return Show(words.ElementAtOrDefault(1));
            default:
                return "commands: " + Commands + "\n";
        }
        // press, release and click run no frame, and SceneManager.LoadScene only takes effect at
        // the end of a frame, so a scene change caused by a click is reported after the next wait.
        return Engine.quitting ? "Quit\n" : Engine.scene != scene ? "Scene " + Engine.scene + "\n" : "";
    }

    // Calls a public handler on the scene's scripts, as a UI button does.
    private static bool Click(string method, int argument)
    {
        var handled = false;
        foreach (var script in Engine.Live<MonoBehaviour>())
        {
            // DeclaredOnly limits the search to methods the script's own class declares, so
            // inherited ones such as StartCoroutine can't be clicked; two public overloads with
            // the name make GetMethod throw AmbiguousMatchException.
            var handler = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            handler?.Invoke(script, handler.GetParameters().Length == 1 ? new object[] { argument } : null);
            // Every script that declares the method is called, so one click can reach several
            // scripts; false means none declared it.
            handled |= handler != null;
        }
        return handled;
    }

    private static string Show(string name)
    {
        var text = new StringBuilder($"Scene {Engine.scene}, listener volume {AudioListener.volume}, time scale {Time.timeScale}\n");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && (name == null || o.name == name)))
        {
            text.Append(o.name).Append(' ').Append(o.transform.position);
            foreach (var c in o.components)
                text.Append(c switch
                {
                    Text t => $" text \"{t.text}\"",
                    Image i => " sprite " + (i.sprite?.name ?? "none"),
                    Button b => b.interactable ? " button on" : " button locked",
                    Animator a => " animator " + string.Join(" ", a.parameters.Select(p => p.Key + "=" + p.Value)),
                    AudioSource a => $"{(a.isPlaying ? " playing," : "")} sounds [{string.Join(", ", a.played)}] volume {a.volume}",
                    MeshRenderer r => (r.enabled ? " shown" : " hidden") + string.Concat(r.material.colors.Select(p => $" {p.Key}={p.Value}")),
                    Renderer r => r.enabled ? " shown" : " hidden",
                    RectTransform r => " anchored " + r.anchoredPosition3D,
                    MonoBehaviour m => $" {m.GetType().Name}{(m.enabled ? "" : " (disabled)")}{Fields(m)}",
                    _ => ""
                });
            text.Append('\n');
        }
        return text.ToString();
    }

    /// <summary>
    /// Lists only int, float and bool fields; for example, a public float speed of 1.5 gives "
    /// speed=1.5".
    /// </summary>
    private static string Fields(MonoBehaviour script) => string.Concat(script.GetType()
        .GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
        .Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(float) || f.FieldType == typeof(bool))
        .Select(f => " " + f.Name + "=" + f.GetValue(script)));
}
