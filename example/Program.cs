using System;
using System.IO;

/// <summary>
/// Starts the game and reads typed commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        using Scene scene = new Scene(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        scene.Print();
        string line;
        while (!scene.HasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                scene.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        if (!scene.HasQuit)
            scene.Run("quit");
    }
}
