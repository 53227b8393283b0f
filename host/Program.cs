// The start: builds the scene, runs its first frames, then plays typed commands from standard
// input, printing the screen after each, until quit, end of input or the game's Quit button.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        World.Frame();
        World.Frame();
        Console.WriteLine(World.Screen());
        Player player = new Player();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string screen = player.Do(line);
            if (screen == null) break;
            Console.WriteLine(screen);
        }
    }
}
