// The start: registers the scenes, loads MainMenu, then reads a command a line and plays frames of
// 0.02 s (see README). `dotnet run --project example -- mobile` plays with the phone controls.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Float parsing and the vectors that Show prints follow the current culture. Fixing it makes "0.5"
// read and print with a dot on every machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register(args.Contains("mobile"));
// LoadScene only asks for the scene. The first Step builds MainMenu at its end, and the second
// runs Start on the new behaviours before their first Update.
SceneManager.LoadScene("MainMenu");
Host.Step();
Host.Step();
string line;
// The loop stops at the end of input, or once the game has called Application.Quit.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0) Console.WriteLine(Play(words[0], words.Skip(1).ToArray()));
}

// Runs the command and answers what it did, or why it could not.
static string Play(string command, string[] rest)
{
    // Trailing numbers are the command's numbers and the words before them are its name. For
    // example, "slide Volume 0.5" gives given 1, name "Volume" and Number(0) 0.5. A number that is
    // left out reads as 0, so an omitted time plays one frame.
    float[] numbers = rest.Select(w => float.TryParse(w, out float n) ? n : float.NaN).ToArray();
    int given = numbers.Reverse().TakeWhile(n => !float.IsNaN(n)).Count();
    string name = string.Join(" ", rest.Take(rest.Length - given));
    float Number(int index) => index < given ? numbers[rest.Length - given + index] : 0f;
    switch (command)
    {
        case "keys" when given <= 1:
            // Unknown names map to -1, which is no KeyCode, so one bad name rejects the whole
            // command.
            KeyCode[] keys = rest.Take(rest.Length - given).Select(k => Enum.TryParse(k, out KeyCode key) ? key : (KeyCode)(-1)).ToArray();
            if (keys.Length == 0 || keys.Contains((KeyCode)(-1))) return "Keys are KeyCode names: " + string.Join(" ", Enum.GetNames<KeyCode>());
            // Run released every key before this, so each listed key counts as pressed on the
            // first frame and as held for all of them.
            Host.SetKeys(keys);
            return Run(Number(0));
        case "mouse" when given >= 2 && name == "":
            Host.SetMouse(Number(0), Number(1));
            return Run(Number(2));
        case "touch" when given >= 2 && name == "":
            Host.SetTouch(Number(0), Number(1));
            return Run(Number(2));
        case "stick" when given >= 2 && name == "":
            RectTransform handle = Showing<RectTransform>("Joystick Handle");
            if (handle == null) return "There is no joystick in this scene.";
            // The handle stays off centre only for this run. Release does not touch it, so it is
            // put back here.
            handle.anchoredPosition = new Vector2(Number(0), Number(1));
            string answer = Run(Number(2));
            handle.anchoredPosition = new Vector2(0, 0);
            return answer;
        case "click":
            Button button = Showing<Button>(string.Join(" ", rest));
            if (button == null) return "No button named " + string.Join(" ", rest) + " is showing.";
            button.onClick.Invoke();
            return Run(0);
        case "slide" when given == 1:
            Slider slider = Showing<Slider>(name);
            if (slider == null) return "No slider named " + name + " is showing.";
            slider.value = Number(0);
            return Run(0);
        case "wait" when given == 1 && name == "":
            return Run(Number(0));
        case "show":
            return Show();
        default:
            return "Commands: keys K... [S], mouse DX DY [S], touch DX DY [S], stick X Y [S], click NAME, slide NAME V, wait S, show";
    }
}

// Plays the frames of that many seconds (one frame for 0), then lets go of the input.
static string Run(float seconds)
{
    // One frame is 0.02 s: 1 s gives 50 frames, and 0 or anything up to half a frame still gives
    // one.
    int frames = Math.Max(1, (int)MathF.Round(seconds / 0.02f));
    for (int i = 0; i < frames && !Host.quit; i++)
    {
        Host.Step();
    }
    Host.Release();
    return Host.quit ? "The game has quit." : $"{SceneManager.GetActiveScene().name}, {frames} frames";
}

// Returns the first object with that name that is active in the hierarchy and has a T, so hidden
// panels and destroyed objects are never matched. Gives default (null) when none matches.
static T Showing<T>(string name)
{
    GameObject found = Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<T>() != null);
    return found == null ? default : found.GetComponent<T>();
}

// The stand-in for the screen: what each active object is doing.
static string Show()
{
    var lines = Host.objects.Where(o => o.activeInHierarchy).Select(o =>
        $"{o.name} at {o.transform.position} turned {o.transform.eulerAngles}: {string.Join(", ", o.GetComponents<Component>().Where(c => !(c is Transform)))}");
    string cursor = $"cursor {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}";
    return $"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}, {cursor}\n" + string.Join("\n", lines);
}
