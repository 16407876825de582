using System;
using System.IO;

/// <summary>
/// Starts the game and reads typed commands from standard input, or from the file named as the
/// argument, echoing each and printing what it shows; the game's log is printed as it goes.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader reader = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        GameHost host = new GameHost();
        host.Boot();
        string line;
        while (!host.HasQuit && (line = reader.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string output = host.Execute(line);
            if (output.Length > 0)
                Console.WriteLine(output);
        }
        return 0;
    }
}
