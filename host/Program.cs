// The host: builds the scene, takes the save folder (persistentDataPath) from its first argument, runs the first
// frame, then one command a line from standard input, each followed by a frame, until the input ends.
using System;
using UnityEngine;

if (args.Length > 0) Application.persistentDataPath = args[0];
Scene.Build();
StandIn.Frame(Commands.Step);
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
