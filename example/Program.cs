// The start: builds the garage or the race scene, runs its first frame, then does one typed command
// a line and prints the screen after each.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string mode = args.Length > 0 ? args[0] : "";
        Scene scene = mode == "garage" ? new Garage() : mode == "race" ? new Race(args.Length < 2 || args[1] != "free") : null;
        if (scene == null)
        {
            Console.WriteLine("usage: garage | race [free]");
            return 1;
        }
        scene.Frame();
        Console.WriteLine(scene.Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
            try
            {
                scene.Command(line);
                Console.WriteLine(scene.Screen());
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do '" + line.Trim() + "': " + e.Message);
            }
        }
        return 0;
    }
}
