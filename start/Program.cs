// The start: does the Unity player's part: loads the first scene and runs the console (stand-in for screen and touch).
using System;
using UnityEngine.StandIn;

public static class Program
{
    public static void Main()
    {
        Engine.Run(Console.In, Console.Out);
        Environment.Exit(0);
    }
}
