// The device: a console that plays the phone. It starts the app's launcher activity, then takes one
// command a line (click, tap, swipe, press, rotate, back, wait, show, quit) and prints the screen.
using Android.Runtime;
using System;
using System.IO;

string dataFolder = args.Length > 0 ? args[0] : "device-data";
Console.Write(Host.Start(Path.Combine(AppContext.BaseDirectory, "AlphabetMatch.dll"), dataFolder));
string line;
while (Host.Running && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length == 0)
        continue;
    try
    {
        Console.Write(Host.Run(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
