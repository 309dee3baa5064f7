// The example: plays Unity's part for the game's scripts. It starts on the Menu scene and reads one command a line
// from standard input until "quit" or the end of input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Commands commands = new Commands();
        Console.Write(commands.Run("screen"));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0)
            {
                Console.Write(commands.Run(line));
            }
        }
        Engine.Quit();
    }
}
