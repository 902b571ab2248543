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

    /// <summary>In the menu: quick play on the map toggle given (0: any map) by the button given.</summary>
    public static void Quick(int mapToggle = 3, string button = "QuickJoinTDM")
    {
        Do("tap ConnectMenu.GameSelectEkraniAc");
        Do("set ConnectMenu.quickMapsTM[" + mapToggle + "] true");
        Engine.Run(0.3f);
        Do("tap ConnectMenu." + button);
    }

    /// <summary>Runs until a map (build index 2 on) has loaded, for 20 s at the most.</summary>
    public static void UntilMap()
    {
        while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex < 2 && Time.time < 20) Engine.Run(0.02f);
    }

    public static T Find<T>() where T : Component => Engine.Objects().SelectMany(g => g.GetComponents<T>()).First();

    public static string[] Sounds() => Engine.Log.Where(l => l.StartsWith("[sound]")).ToArray();
}
