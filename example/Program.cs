// Starts the game in the console: loads the scene, then turns each typed line into one UI event and one
// frame, and prints the screen.
using System;

Scene.Load();
Console.WriteLine(Scene.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Scene.Play(line) ? Scene.Screen() : "Unknown line, skipped: " + line);
}
