// Starts the game: loads the menu scene, then runs one typed command and one frame a line.
using System;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("Error: " + e.Message);
    }
}
