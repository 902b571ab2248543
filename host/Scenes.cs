/*
 * Builds the splash and menu scenes in code and registers them by build index, together with the
 * map scenes, the "RoomRow" prefab and the other prefabs. Each builder makes GameObjects with
 * Make, adds components with Add, and wires their references inside the setup lambda through Child
 * and Label. Start calls Register before loading scene 0, so the splash builder is already
 * registered when it is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The scenes the game loads, built in code as their scene files would lay them out.</summary>
public static partial class Scenes
{
    public static void Register()
    {
        // Index 0 is the scene Start loads first; the menu follows at index 1.
        Engine.RegisterScene(0, "Splash", Splash);
        Engine.RegisterScene(1, "Menu", Menu);
        RegisterMaps();
        Engine.RegisterPrefab("RoomRow", RoomRow);
        Prefabs();
    }

    /// <summary>Registers the scenes and starts the player at scene 0.</summary>
    public static void Start()
    {
        Register();
        Engine.LoadScene(0);
    }

    static void Splash()
    {
        Add<Camera>(Make("Main Camera", null, "MainCamera"));
        Transform ui = Make("UI Root").transform;
        // The loading slider lives under the UI root and is handed to SplashScene as sliderDegeri.
        UISlider slider = Child<UISlider>(ui, "LoadingSlider");
        Add<SplashScene>(Make("SplashScene"), s => s.sliderDegeri = slider);
    }

    static void Menu()
    {
        GameObject camera = Make("Main Camera", null, "MainCamera");
        Add<Camera>(camera);
        Add<AudioListener>(camera);
        Add<MouseLock>(camera);
        Transform ui = Make("UI Root").transform;

        // The sound controller object sits at the scene root, but its volume slider is looked up
        // under the UI root passed in.
        SoundControllerObject(ui);

        Transform xp = Make("XpBar", ui).transform;
        // All four XP bar widgets are children of the XpBar object itself.
        Add<TestScript>(xp.gameObject, t =>
        {
            t.levelSlider = Child<UISlider>(xp, "LevelSlider");
            t.lvlUpLabel = Label(xp, "LvlUpLabel");
            t.expLevel = Label(xp, "ExpLevel");
            t.playerLevelText = Label(xp, "PlayerLevelText");
            t.xpArtis = 25;
        });

        Add<FPSDisplay>(Make("FPS", ui), f => f.fpsLabel = Label(f.transform, "FpsLabel"));

        GameObject console = Make("Reporter");
        Add<Reporter>(console);
        Add<ReporterGUI>(console);

        Transform board = Make("Leaderboard", ui).transform;
        Add<TELSALIA.ListItemLeaderboard>(Make("Row", board), row =>
        {
            row.txtName = Child<Text>(row.transform, "Name");
            row.txtScore = Child<Text>(row.transform, "Score");
            row.txtRank = Child<Text>(row.transform, "Rank");
            row.imgPic = Child<Image>(row.transform, "Pic");
        });
        Add<GameScoreItem>(Make("GameScore", board), item =>
        {
            item.txtName = Child<Text>(item.transform, "Name");
            item.txtScore = Child<Text>(item.transform, "Score");
        });

        Showroom();
        SpinWheel(ui);
        MenuScripts(ui);
    }

    static void SoundControllerObject(Transform ui)
    {
        GameObject go = Make("SoundController");
        Add<AudioSource>(go);
        Transform t = go.transform;
        Add<SoundController>(go, s =>
        {
            Clips(s);
            // Two general sources are made before the named ones.
            s.audioSources = new[] { Source(t, "Source0"), Source(t, "Source1") };
            s.backgroundGameEnd = Source(t, "BackgroundGameEnd");
            s.tiktok = Source(t, "TikTok", s.time);
            // The TikTok source is made and then switched off.
            s.tiktok.enabled = false;
            s.carEngine = Source(t, "CarEngine");
            s.BgSoundsObj = Make("BgSounds", t);
            // The array lists the five sources made just above, so it has to come after them.
            s.ayarlanacakKaynaklar = new[] { s.audioSources[0], s.audioSources[1], s.backgroundGameEnd, s.tiktok, s.carEngine };
            s.sesSlider = Child<UISlider>(ui, "SesSlider");
        });
    }

    /// <summary>The menu's 3D corner: a soldier, a weapon model that glows by its level, the
    /// weapon's reload sounds, a turning log, a particle demo and a trap's sound.</summary>
    static void Showroom()
    {
        Transform room = Make("Showroom").transform;
        // The Animator goes on the soldier's own object, next to SoldierMecanimAnim.
        Add<SoldierMecanimAnim>(Make("Soldier", room), s => Add<Animator>(s.gameObject));

        GameObject gun = Make("GunModel", room);
        Add<MeshRenderer>(gun, r => r.sharedMaterial = new Material { name = "GunMaterial" });
        // The rim power of the gun's material is driven between the two values 0 and 4 for weapon
        // index 0.
        Add<UpgradeMaterialEffect>(gun, u => { u.weaponIndex = 0; u.propertyName = "_RimPower"; u.floatValues = new[] { 0f, 4f }; });
        Add<SilahSes>(gun, Clips);

        Add<RotateLog>(Make("Log", room));
        GameObject effect = Make("Effect", room);
        Add<ParticleSystem>(effect);
        Add<FPSParticleSystemScaler>(effect);
        Add<FPSDemoReactivator>(effect, d => { d.StartDelay = 1f; d.TimeDelayToReactivate = 3f; });

        GameObject trap = Make("Trap", room);
        Add<TrapSound>(trap, ts => ts.audioSource = Source(trap.transform, "TrapAudio", new AudioClip("trapClip")));
    }

    /// <summary>The spin wheel: pegs tagged "Spin" on the wheel pass the pointer's trigger.</summary>
    static void SpinWheel(Transform ui)
    {
        Transform wheel = Make("SpinWheel", ui).transform;
        for (int i = 0; i < 8; i++)
        {
            // Eight pegs lie on a circle of radius 2, one every 45 degrees; for example, peg 2 is
            // at 90 degrees, where (0, 2, 0) turned about z becomes (-2, 0, 0).
            GameObject peg = Make("Peg" + i, wheel, Quaternion.Euler(0, 0, i * 45f) * new Vector3(0, 2f, 0));
            peg.tag = "Spin";
            Add<BoxCollider>(peg, b => b.size = new Vector3(0.2f, 0.2f, 0.2f));
            // The pointer has no Rigidbody, so the trigger events between it and the pegs need the
            // pegs' kinematic bodies; being kinematic, the pegs are not pushed around by physics.
            Add<Rigidbody>(peg, r => r.isKinematic = true);
        }
        // At 22.5 degrees the pointer starts halfway between peg 0 and peg 1, on the same radius
        // of 2.
        GameObject pointer = Make("Pointer", ui, Quaternion.Euler(0, 0, 22.5f) * new Vector3(0, 2f, 0));
        Add<BoxCollider>(pointer, b => { b.isTrigger = true; b.size = new Vector3(0.3f, 0.3f, 0.3f); });
        Add<SpinSound>(pointer);
    }
}
