using System;

namespace Host
{
    /// <summary>dotnet run --project host [seed]: plays the game from the commands on standard input.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int? seed = args.Length > 0 ? int.Parse(args[0]) : (int?)null;
            var shell = new Shell(seed, "game.prefs");
            string line;
            while (!shell.Quit && (line = Console.ReadLine()) != null)
            {
                string answer = shell.Execute(line);
                if (answer.Length > 0) Console.WriteLine(answer);
            }
        }
    }
}
