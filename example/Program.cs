// The host's part: plays the game from typed commands, printing the screen in words after each.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Every Run splits its time into steps of this length, and a command's seconds are rounded to
    /// whole frames, so wait 1 runs 50 steps.
    /// </summary>
    const float Frame = 0.02f;

    public static void Main()
    {
        // Invariant culture makes float.Parse read a decimal point and makes the printed numbers
        // use one on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // The load only happens inside the next Engine.Step, which is why one frame runs before
        // the first description.
        SceneManager.LoadScene("menuGame", LoadSceneMode.Single);
        Run(Frame);
        System.Console.WriteLine(Describe());
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            // The appended "0" gives one-word commands such as button names a words[1] that parses
            // to 0; "touch 300" with no seconds gets words[2] = "0" and so holds the finger for
            // zero frames.
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Append("0").ToArray();
            float value = float.Parse(words[1]);
            if (words[0] == "touch")
            {
                // After the hold, one untouched frame runs so the scripts see the finger lifted.
                Run(float.Parse(words[2]), value);
                Run(Frame);
            }
            else if (words[0] == "wait")
            {
                Run(value);
            }
            else if (words[0] == "volume")
            {
                // Only the first slider found is set; the frame after it lets the scripts act on
                // the new value.
                FindObjectsOfType<SoundsVolumes>()[0].Volume.value = value;
                Run(Frame);
            }
            else if (!Press(words[0]))
            {
                System.Console.WriteLine("no button " + words[0]);
                // The continue skips printing the screen when no script had the method.
                continue;
            }
            System.Console.WriteLine(Describe());
        }
    }

    // Frames for the given seconds, a finger held at screen x touchX when it is given.
    public static void Run(float seconds, float? touchX = null)
    {
        // Rounding gives whole frames: 0.2 / 0.02 = 10 steps and 1.1 s gives 55.
        for (int i = 0; i < System.Math.Round(seconds / Frame); i++)
        {
            Input.touches.Clear();
            if (touchX != null)
            {
                // The touch sits at y 0; it is Began on the first frame and Stationary on every
                // later one.
                Input.touches.Add(new Touch { position = new Vector2(touchX.Value, 0), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
            }
            Engine.Step(Frame);
        }
        Input.touches.Clear();
    }

    // As a button's onClick calls it, then a frame.
    static bool Press(string button)
    {
        foreach (var script in FindObjectsOfType<MonoBehaviour>())
        {
            // Only public instance methods declared on the script's own class match, searched
            // across active objects, and the first match in find order wins.
            var method = script.GetType().GetMethod(button, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                method.Invoke(script, null);
                Run(Frame);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gives one line of fields joined by " | ": the scene, each active Text as name:text, the
    /// car's x, the enemy positions, active objects named "...Panel", time scale and volume, and
    /// the sources playing.
    /// </summary>
    static string Describe()
    {
        var car = FindObjectsOfType<CarController>().FirstOrDefault();
        return string.Join(" | ", Engine.scene,
            string.Join(", ", FindObjectsOfType<Text>().Select(label => label.gameObject.name + ":" + label.text)),
            car == null ? "no car" : $"car x {car.transform.position.x:0.00}",
            "enemies" + string.Concat(FindObjectsOfType<EnemyCarMove>().Select(e => $" ({e.transform.position.x:0.0}, {e.transform.position.y:0.0})")),
            "open" + string.Concat(FindObjectsOfType<Transform>().Where(t => t.gameObject.name.EndsWith("Panel")).Select(t => " " + t.gameObject.name)),
            $"timeScale {Time.timeScale}, volume {AudioListener.volume}",
            "playing" + string.Concat(FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => " " + s.gameObject.name)));
    }
}
