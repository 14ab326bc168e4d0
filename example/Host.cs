/*
 * Drives the game from a console. Start makes the invariant culture current, so float.Parse and
 * the "0.00" formats use a dot on any machine. It then installs Scenes.Load as the builder, asks
 * for scene 0 and runs one frame, because the scene is only built at that frame's start. Run turns
 * each command line into one host call followed by one frame. Capture points Console at a buffer
 * for the whole command, so lines that scripts write and the closing Status line come back as one
 * string.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part and no more: it loads scene 0, then plays taps, frames, contacts and buttons from typed commands,
// and after each command prints what was logged and one status line.
public static class Host
{
    public static void Main()
    {
        Console.Write(Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    public static string Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.builder = Scenes.Load;
        SceneManager.LoadScene(0);
        return Capture(PlayerLoop.Frame);
    }

    public static string Run(string line)
    {
        // a touch's BODY is the Player if left out
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("Player").ToArray();
        return Capture(() =>
        {
            switch (words[0])
            {
                case "tap":
                    Input.Tap(float.Parse(words[1]), float.Parse(words[2]));
                    break;
                case "wait":
                    // Rounds the seconds to unscaled frames and runs one fewer here, since the
                    // frame after the switch is the last one: wait 1 gives 50 frames, so 49 run
                    // here and one after.
                    for (int i = (int)Math.Round(float.Parse(words[1]) / Time.unscaledDeltaTime); i > 1; i--)
                    {
                        PlayerLoop.Frame();
                    }
                    break;
                case "touch":
                    if (GameObject.Find(words[1]) is GameObject other)
                    {
                        Physics2D.Touch(GameObject.Find(words[2]), other);
                    }
                    break;
                case "press":
                    foreach (MonoBehaviour script in PlayerLoop.Scripts())
                    {
                        // Calls a public parameterless method of that name on every enabled script
                        // of a running object, as a button would; scripts without such a method
                        // are skipped.
                        script.GetType().GetMethod(words[1], Type.EmptyTypes)?.Invoke(script, null);
                    }
                    break;
                default:
                    Console.WriteLine("commands: tap X Y, wait S, touch OTHER [BODY], press METHOD");
                    return;
            }
            PlayerLoop.Frame();
        });
    }

    static string Capture(Action command)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            command();
            Console.WriteLine(Status());
        }
        finally
        {
            // Restored in finally so that a throwing command does not leave Console writing to the
            // buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static string Status()
    {
        CanasScript canvas = UnityEngine.Object.FindObjectOfType<CanasScript>();
        string panel = canvas.gameOverMenu.activeSelf ? "over" : canvas.inGame.activeSelf ? "play" : "menu";
        Vector3 at = Player.playerRB ? Player.playerRB.transform.position : Vector3.zero;
        return $"{panel} | score {Text(canvas.inGame, 0)} | power {Text(canvas.inGame, 1)} | best {Text(canvas.gameOverMenu, 0)}"
            + $" | player {(Player.playerRB ? $"({at.x:0.00}, {at.y:0.00})" : "gone")} | camera {Camera.main.transform.position.y:0.00}"
            + $" | platforms {PlayerLoop.objects.Count(g => g.name == "Platform(Clone)")}";
    }

    static string Text(GameObject panel, int child)
    {
        // Child indexes follow the order in Scenes.Load: Score is 0 and Power is 1 under InGame,
        // and BestScore is 0 under GameOverMenu.
        return panel.transform.GetChild(child).GetComponent<Text>().text ?? "-";
    }
}
