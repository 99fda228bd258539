using System;
using System.IO;

namespace Example
{
    // The start: does Unity's part (the build list, the scenes' placeholder objects, the player loop
    // and input) and reads commands from standard input, one a line.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Session session = new Session(Console.WriteLine);
            session.Start(args.Length > 0 ? args[0] : null);
            string line;
            while (!session.Ended && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try { session.Execute(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
            return 0;
        }
    }
}
