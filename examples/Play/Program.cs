using System;

/// <summary>
/// The start: loads the game scene and reads commands from standard input (see README).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Session.Start();
        Console.WriteLine("Game started. Commands: drag X1 Y1 X2 Y2 [SECONDS], click NAME [N], key escape, wait SECONDS, show, scene N, move NAME X Y, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Session.Run(line)) break;
        }
    }
}
