// The console start: options, then typed commands from standard input (or a file), one a line.
using System;
using System.IO;

namespace GameHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            string prefs = null, obb = null, script = null;
            int width = 1024, height = 768, seed = 0;
            bool debug = false;
            // Each option that takes a value reads the next argument by advancing i. Any argument
            // that is not an option is taken as the script path, and a later one replaces an
            // earlier one.
            for (int i = 0; i < args.Length; i++)
                switch (args[i])
                {
                    case "--prefs": prefs = args[++i]; break;
                    case "--obb": obb = args[++i]; break;
                    case "--seed": seed = int.Parse(args[++i]); break;
                    case "--debug": debug = true; break;
                    // The value is split at 'x', so "--screen 800x600" gives a width of 800 and a
                    // height of 600.
                    case "--screen":
                        string[] wh = args[++i].Split('x');
                        width = int.Parse(wh[0]); height = int.Parse(wh[1]);
                        break;
                    default: script = args[i]; break;
                }
            var session = new Session(prefs, width, height, seed, debug, obb);
            session.Start();
            // The state after Start is printed once before any command is read.
            Console.WriteLine(session.Screenshot());
            TextReader input = script != null ? new StreamReader(script) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Each command is echoed with "> " ahead of whatever output it produces.
                Console.WriteLine("> " + line);
                // A false result from Command ends the run early, as does the end of input. The
                // exit code is 0 either way.
                if (!session.Command(line)) break;
            }
            return 0;
        }
    }
}
