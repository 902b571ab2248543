/*
 * Checks the menu's start-up scripts: the splash scene's saved prefs, progress slider and scene
 * change, the sound controller's volume and alternating sources, and the XP bar's level ups. A
 * final run of the menu and the tutorial must raise no exception. Each test reads state at set
 * points of the simulated clock advanced by Engine.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuBasicsTests
{
    [Fact]
    public void SplashSavesResolutionResetsFromSingleAndLoadsTheMenu()
    {
        // The splash must reset the FromSingle 1 saved here to 0.
        Game.Start(("FromSingle", 1));
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Engine.Run(1.04f);
        Assert.Equal(0, PlayerPrefs.GetInt("FromSingle"));
        Assert.Equal(1920, PlayerPrefs.GetInt("NativeResolutionX"));
        Assert.Equal(1080, PlayerPrefs.GetInt("NativeResolutionY"));
        // Parsed with the invariant culture so the decimal point is read the same under any
        // machine locale.
        float first = float.Parse(Game.Do("show SplashScene.sliderDegeri"), System.Globalization.CultureInfo.InvariantCulture);
        Engine.Run(0.04f);
        float later = float.Parse(Game.Do("show SplashScene.sliderDegeri"), System.Globalization.CultureInfo.InvariantCulture);
        // The slider keeps rising over 0.04 s, and about 1.18 s in, build index 1 is active.
        Assert.True(later > first, first + " -> " + later);
        Engine.Run(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SavedVolumeIsLoadedSetAndButtonsAlternateSources()
    {
        Game.Menu(("Ses", 0.5f));
        SoundController sc = Game.Find<SoundController>();
        Assert.All(sc.ayarlanacakKaynaklar, s => Assert.Equal(0.5f, s.volume));
        Game.Do("tap SoundController.SesAyarlari 0.3");
        Assert.All(sc.ayarlanacakKaynaklar, s => Assert.Equal(0.3f, s.volume));
        Engine.Run(1.1f);
        // Clearing the log leaves only the sounds played below for Game.Sounds to compare.
        Engine.Log.Clear();
        Game.Do("tap SoundController.PlayClickSound");
        Game.Do("tap SoundController.PlayEquip");
        Engine.Run(1.1f);
        Game.Do("tap SoundController.PlayEquip");
        // Click and equip go to Source0 and Source1 in turn, and the third sound, 1.1 s later, is
        // back on Source0, each at volume 0.3.
        Assert.Equal(new[] { "[sound] Source0: clickSound (volume 0.3)", "[sound] Source1: equip (volume 0.3)", "[sound] Source0: equip (volume 0.3)" }, Game.Sounds());
    }

    [Fact]
    public void XpBarLevelsUpAndCarriesTheRestIntoTheNextLevel()
    {
        Game.Menu();
        Engine.Run(4f);
        // From the default prefs the bar ends on level 2 with 5 XP carried over, shown as 5 of
        // level 2's 50.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLVL"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("PlayerXP"));
        Assert.Equal("5/50", Game.Do("show TestScript.expLevel"));
        Assert.Contains("LVL [00CAFFFF]2[-]", Game.Do("show TestScript.lvlUpLabel"));
    }

    [Fact]
    public void XpBarCarriesXpPastTwoCapsAcrossBothLevels()
    {
        Game.Menu(("PlayerLVL", 2));    // the scene's bar: 10 + 20 of 50, no level
        TestScript bar = Object.Instantiate(Game.Find<TestScript>());
        bar.toplananXp = 200;           // 210: levels 2 (50) and 3 (75) filled, 85 of level 4's 100
        Engine.Run(5f);
        Assert.Equal((4, 85f, "85/100"), (PlayerPrefs.GetInt("PlayerLVL"), PlayerPrefs.GetFloat("PlayerXP"), bar.expLevel.text));
    }

    [Fact]
    public void XpBarBelowTheCapFillsWithoutLevelUp()
    {
        Game.Menu(("PlayerLVL", 3));
        Engine.Run(4f);
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerLVL"));
        // Without a level up no PlayerXP is saved, and the slider shows 30/75 = 0.4.
        Assert.False(PlayerPrefs.HasKey("PlayerXP"));
        Assert.Equal("30/75", Game.Do("show TestScript.expLevel"));
        Assert.Equal("0.4", Game.Do("show TestScript.levelSlider"));
    }
}

public class ScenesRunTests
{
    [Fact]
    public void EveryScriptOfTheMenuAndTheTutorialRunsWithoutAnException()
    {
        Game.Menu();
        Engine.Run(5f);
        Assert.Empty(Engine.Exceptions);

        Game.Start();
        Engine.Run(8f);
        Assert.Equal("Tutor", SceneManager.GetActiveScene().name);
        // The tutorial has spawned a Player-tagged object and a room controller instance.
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
        Assert.NotNull(GameObject.Find("_RoomController(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }
}
