using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        if (args.Length == 0)
        {
            return Interactive();
        }
        int level = int.Parse(args[0]);
        GameManager game = Singleton<GameManager>.Instance;
        game.LoadLevel(level);
        Play.UntilPlaying();
        Console.WriteLine("Level {0}: {1} balls, {2} red pegs. Aim with \"x y\" (world units), one shot a line.", level, game.NumberOfBalls, Pinn.NumberOfCompletePegs);
        string line;
        while (Play.InProgress && (line = Console.ReadLine()) != null)
        {
            Vector2 aim;
            if (!TryPoint(line, out aim))
            {
                if (Play.ClickButton(line.Trim()))
                {
                    Host.Run(1.5f);
                    Console.WriteLine(Play.Describe());
                }
                continue;
            }
            Play.Shoot(aim);
            Console.WriteLine("Balls left {0}, score {1}, red pegs left {2}", game.NumberOfBalls, game.LevelScore, Pinn.NumberOfCompletePegs);
            if (game.CurLevelState == GameManager.PlayState.Paused)
            {
                Console.WriteLine(Play.Describe());
            }
        }
        Play.UntilEnded();
        Console.WriteLine("Result: {0}, score {1}", game.CurLevelState, game.LevelScore);
        return 0;
    }

    static int Interactive()
    {
        Host.SetPlatform(RuntimePlatform.Android);
        Application.LoadLevel(0);
        Host.Run(1f);
        Host.SetPlatform(RuntimePlatform.WindowsPlayer);
        Console.WriteLine("Type \"x y\" to click a world point (in a level: aim and shoot), a button's name to click it, \"back\" for the back key.");
        Describe();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string word = line.Trim();
            Vector2 point;
            if (Host.NativeDialogs.Count > 0)
            {
                if (!Host.AnswerNativeDialog(word))
                {
                    continue;
                }
            }
            else if (TryPoint(word, out point))
            {
                if (Play.InProgress && UIManager.IsTopScreen(Scenes.Game))
                {
                    Play.Shoot(point);
                    if (!Play.InProgress)
                    {
                        Play.UntilEnded();
                        Host.Run(4f);
                    }
                }
                else
                {
                    Play.Click(point);
                }
            }
            else if (word == "back")
            {
                Host.PressKey(KeyCode.Escape);
                Host.Frame();
            }
            else if (word.Length == 0 || word.Contains(' ') || !Play.ClickButton(word))
            {
                continue;
            }
            Host.Run(1.5f);
            if (Application.loadedLevelName == "RestartScreen")
            {
                Host.Run(2f);
            }
            Describe();
        }
        if (Application.quitRequested)
        {
            Console.WriteLine("Quit.");
        }
        return 0;
    }

    static void Describe()
    {
        Console.WriteLine(Play.Describe());
        foreach (Host.NativeDialog dialog in Host.NativeDialogs.Reverse())
        {
            Console.WriteLine("  Native dialog \"{0}\"{1}: {2}", dialog.Title, string.IsNullOrEmpty(dialog.Message) ? "" : " (" + dialog.Message + ")", string.Join(" | ", dialog.Buttons));
        }
    }

    static bool TryPoint(string line, out Vector2 point)
    {
        point = Vector2.zero;
        string[] parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        if (parts.Length < 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            return false;
        }
        point = new Vector2(x, y);
        return true;
    }
}
