using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        Scenes.Register();
        GameManager game = Singleton<GameManager>.Instance;
        game.LoadLevel(level);
        Play.UntilPlaying();
        Console.WriteLine("Level {0}: {1} balls, {2} red pegs. Aim with \"x y\" (world units), one shot a line.", level, game.NumberOfBalls, Pinn.NumberOfCompletePegs);
        string line;
        while (Play.InProgress && (line = Console.ReadLine()) != null)
        {
            string[] parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                continue;
            }
            Play.Shoot(new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture)));
            Console.WriteLine("Balls left {0}, score {1}, red pegs left {2}", game.NumberOfBalls, game.LevelScore, Pinn.NumberOfCompletePegs);
        }
        Play.UntilEnded();
        Console.WriteLine("Result: {0}, score {1}", game.CurLevelState, game.LevelScore);
        return 0;
    }
}
