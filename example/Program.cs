// The host's part: builds the named game's scene, starts it and plays it from commands on standard input.
using System;
using System.Linq;

namespace Example {
    static class Program {
        static int Main(string[] args) {
            string game = args.Length > 0 ? args[0] : null;
            int seed = 0;
            int at = Array.IndexOf(args, "--seed");
            // "--seed" may appear anywhere and must be followed by an int, or the program exits
            // with 2. For example, {"Drone", "--seed"} gives at = 1 and at + 1 = 2, which equals
            // the length, so it fails. Without the flag the seed stays 0.
            if (at >= 0 && (at + 1 >= args.Length || !int.TryParse(args[at + 1], out seed))) {
                Console.WriteLine("--seed needs a number");
                return 2;
            }
            if (game == null || !Session.Games.ContainsKey(game)) {
                Console.WriteLine((game == null ? "" : "no game " + game + "; ") + "the games: " + string.Join(", ", Session.Games.Keys));
                return 1;
            }
            Session session = new Session(Console.Out);
            session.Start(game, seed);
            // Each input line goes to the session. ReadLine returns null only at end of input, and
            // that is the only way out of the loop (exit code 0).
            while (true) {
                Console.Write("> ");
                string line = Console.ReadLine();
                if (line == null)
                    return 0;
                session.Execute(line);
            }
        }
    }
}
