// The start: opens the build's first scene as Unity does and runs typed commands in place of a
// player's touches (the input module's part: a click selects its button, a touch selects nothing).
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    public static void Start()
    {
        // The two scenes are added only when the build list is empty, so a caller that filled it
        // keeps its own; Loading goes first, and it is the scene that LoadScene(0) opens.
        if (SceneManager.buildScenes.Count == 0)
        {
            SceneManager.buildScenes.Add(Scenes.Loading);
            SceneManager.buildScenes.Add(Scenes.Game);
        }
        Engine.Reset();
        Application.identifier = "com.company.shooter";
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Parsing with the invariant culture means "1.5" reads the same on every system locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    /// <summary>
    /// Prints at most two decimals and drops trailing zeros: 3.456 gives "3.46" and 2 gives "2".
    /// </summary>
    static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    public static void Execute(string line, TextWriter output)
    {
        // Empty pieces are dropped, so extra spaces do not shift the arguments. A blank line does
        // nothing.
        var a = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "click":
                // The first button whose name matches is used. Names such as Back, Restart and
                // Home occur in several panels, so the panel that is shown decides which one is
                // found.
                var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == a[1]);
                if (button == null) { output.WriteLine("no button " + a[1] + " on screen"); break; }
                // The button is selected before its listeners run, so any listener that reads the
                // selected object sees this button.
                EventSystem.current.SetSelectedGameObject(button.gameObject);
                button.onClick.Invoke();
                break;
            case "slide":
                var slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.gameObject.name == a[1]);
                if (slider == null) { output.WriteLine("no slider " + a[1] + " on screen"); break; }
                // In Unity, setting value fires onValueChanged, so the Audio slider reaches
                // ChangeAudioSlider through its listener.
                slider.value = F(a[2]);
                break;
            case "touch":
                EventSystem.current.SetSelectedGameObject(null);
                // The position stays held until a "release" command.
                Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0);
                Input.mouseHeld = true;
                break;
            case "release": Input.mouseHeld = false; break;
            case "wait": Engine.Run(F(a[1])); break;
            case "show": Show(output); break;
            default: output.WriteLine("unknown command " + a[0]); break;
        }
    }

    static void Show(TextWriter o)
    {
        foreach (var t in Object.FindObjectsOfType<Text>()) o.WriteLine("text " + t.gameObject.name + " " + t.text);
        foreach (var i in Object.FindObjectsOfType<Image>())
            o.WriteLine("image " + i.gameObject.name + " " + N(i.fillAmount) + (i.sprite != null ? " " + i.sprite.name : ""));
        foreach (var b in Object.FindObjectsOfType<Button>()) o.WriteLine("button " + b.gameObject.name);
        // The ship line appears only when a PlaneController is found.
        var ship = Object.FindObjectOfType<PlaneController>();
        if (ship != null)
            o.WriteLine("ship " + N(ship.transform.position.x) + " " + N(ship.transform.position.y) + " hp " + N(ship.preHP));
        // Untagged objects are skipped. Tags are sorted by name so the counts print in a stable
        // order.
        foreach (var g in Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.tag != "Untagged")
                     .GroupBy(t => t.gameObject.tag).OrderBy(g => g.Key))
            o.WriteLine("tag " + g.Key + " " + g.Count());
    }
}

public static class Program
{
    public static void Main()
    {
        Play.Start();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            // Each command is echoed with "> " so the transcript shows the input above its output.
            System.Console.WriteLine("> " + line);
            Play.Execute(line, System.Console.Out);
        }
    }
}
