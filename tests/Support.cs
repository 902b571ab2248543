using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh as the host does and runs typed commands on it.</summary>
static class Game
{
    public static void Start(params (string key, object value)[] prefs)
    {
        Engine.Reset();
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        Scenes.Start();
    }

    /// <summary>Starts, past the first-start tutorial, and waits past the splash into the menu.</summary>
    public static void Menu(params (string key, object value)[] prefs)
    {
        Start(prefs.Prepend(("Tutor", (object)1)).ToArray());
        Engine.Run(1.2f);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public static string Do(string line) => Commands.Execute(line);

    public static T Find<T>() where T : Component => Engine.Objects().SelectMany(g => g.GetComponents<T>()).First();

    public static string[] Sounds() => Engine.Log.Where(l => l.StartsWith("[sound]")).ToArray();
}
