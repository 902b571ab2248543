using System;
using UnityEngine;

/// <summary>The start: builds the scenes, starts at the splash and runs typed commands, one a line.</summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine("started at scene 0 (" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "); " + Commands.Usage);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Commands.Execute(line);
            if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
        }
        PlayerPrefs.Save();
    }
}
