// The host: plays the engine's part for the game's scripts. It loads the start scene, reads the
// player's input a line at a time, runs 0.1 s of frames after each line and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _velleTo.Scripts;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CanoeDodge");
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Loads the first scene of the build order.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.buildOrder[0]);
        EngineLoop.Frame();
    }

    /// <summary>Passes one line of the player's input on to the game, then runs 0.1 s of frames.</summary>
    public static void Play(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        float[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0).ToArray();
        switch (words[0])
        {
            case "click":
                var control = Object.FindObjectsOfType<Selectable>().FirstOrDefault(s => s.name == rest && s.GetComponentInParent<Canvas>() is Canvas c && c.enabled);
                if (control is Button button) button.onClick.Invoke();
                else if (control is Toggle toggle) toggle.isOn = !toggle.isOn;
                else Console.WriteLine("Nothing named '" + rest + "' to click on the screen");
                break;
            case "steer":
                CanoeDodgingController.Controller.OnMove(Performed(new Vector2(numbers[0], 0)));
                break;
            case "nav":
                Object.FindObjectOfType<DistributeUIEvents>().OnNavigate(Performed(new Vector2(numbers[0], numbers[1])));
                break;
            case "navclick":
                Object.FindObjectOfType<DistributeUIEvents>().OnNavigateClick(Performed(null));
                break;
            case "submit":
                Object.FindObjectOfType<DistributeUIEvents>().OnSubmitToCloseButtonOnly(Performed(null));
                break;
            case "wait":
                EngineLoop.Run(numbers[0]);
                break;
            default:
                Console.WriteLine("Unknown input: " + line);
                break;
        }
        EngineLoop.Run(0.1f);
    }

    /// <summary>The marks before a control's first shown text: selected, and a checkbox's state.</summary>
    static string Marks(Text text, Text[] texts)
    {
        var control = text.GetComponentInParent<Selectable>();
        if (!control || texts.First(t => t.GetComponentInParent<Selectable>() == control) != text) return "";
        var selected = EventSystem.current ? EventSystem.current.currentSelectedGameObject : null;
        return (control.gameObject == selected ? "> " : "") + (control is Toggle toggle ? (toggle.isOn ? "[x] " : "[ ] ") : "");
    }

    static InputAction.CallbackContext Performed(object value)
    {
        return new InputAction.CallbackContext(value, InputActionPhase.Performed);
    }

    /// <summary>
    /// What the screen would show: the scene, each shown Canvas with its visible texts, the HUD's
    /// health icons, and the canoe. "> " marks the selected control, "[x] " and "[ ] " a checkbox.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (var canvas in Object.FindObjectsOfType<Canvas>().Where(c => c.enabled))
        {
            var texts = Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "" && t.GetComponentInParent<Canvas>() == canvas).ToArray();
            screen.AppendLine("[" + canvas.name + "] " + string.Join(" | ", texts.Select(t => Marks(t, texts) + t.text.Replace("\n", " "))));
            if (canvas.GetComponent<HUD>() && CanoeHealthManager.Manager is CanoeHealthManager health)
                screen.AppendLine("health " + Object.FindObjectsOfType<Image>().Count(i => i.enabled && i.transform.parent == health.transform));
        }
        var controller = CanoeDodgingController.Controller;
        if (controller && controller.transform.Find("Canoe with Oarsman") is Transform canoe)
            screen.AppendLine("canoe at " + canoe.position);
        return screen.ToString();
    }
}
