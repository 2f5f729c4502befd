using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host program: starts "mainmenu_test", then runs the commands of the file named on the
/// command line (or standard input) until it ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader reader = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Host.Start();
        string line;
        while (!Engine.QuitRequested && (line = reader.ReadLine()) != null)
        {
            Host.Run(line);
        }
        if (Engine.QuitRequested) Console.WriteLine("(the game quit)");
        return 0;
    }
}
