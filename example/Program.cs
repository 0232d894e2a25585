/*
 * Loads the scene named by the first argument with the remaining KEY=VALUE preferences, then
 * passes each line of standard input to Player.Run until input ends, printing only non-empty
 * results. A load that fails with ArgumentException, such as an unknown scene or a malformed pair,
 * ends the program with exit code 1.
 */
using System;

namespace Example
{
    // dotnet run --project example -- SCENE [KEY=VALUE ...], then commands on stdin, one a line.
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: SCENE [KEY=VALUE ...] (scenes: barber, hospital, shop)");
                return 1;
            }
            try
            {
                Player.Load(args[0], args[1..]);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("error: " + e.Message);
                return 1;
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var output = Player.Run(line);
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
            return 0;
        }
    }
}
