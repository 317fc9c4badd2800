/*
 * Reads optional --prefs, --scene and --android arguments and starts the game through
 * Driver.Start. It then passes each line of standard input to Driver.Run until the input ends, Run
 * returns false or the game asks to quit.
 */
using System;
using UnityEngine;

namespace Example
{
    //starts the game the way Unity would and reads the player's commands from standard input
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = "playerprefs.txt";
            string scene = "MainMenu";
            bool android = false;
            for (int i = 0; i < args.Length; i++)
            {
                // A flag without its value, or any other argument, prints the usage line and
                // returns exit code 2 before the game starts.
                if (args[i] == "--prefs" && i + 1 < args.Length)
                    prefs = args[++i];
                else if (args[i] == "--scene" && i + 1 < args.Length)
                    scene = args[++i];
                else if (args[i] == "--android")
                    android = true;
                else
                {
                    Console.WriteLine("usage: dotnet run --project example [--prefs FILE] [--android] [--scene NAME]");
                    return 2;
                }
            }

            Driver.Start(prefs, android, scene);
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Driver.Run(line))
                    break;
            }
            if (Host.QuitRequested)
                Console.WriteLine("the game quit");
            return 0;
        }
    }
}
