using System;
using System.IO;

/// <summary>Reads commands from the file given, or from standard input, one a line.</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host host = new Host();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null) host.Run(line);
        return 0;
    }
}
