using System;

/// <summary>
/// Starts the game: builds the scene, opens the mission select and plays one command a line
/// from standard input until `quit` or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && host.Execute(line))
        {
        }
    }
}
