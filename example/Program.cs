// The start: does the host's part, as BepInEx and the game would, for one level.
using System;
using System.Globalization;
using ShesDefrosting;
using UnityEngine;
using UnityEngine.SceneManagement;

Level.LoadPlugin();
Level level = new Level(args[0], args.Length > 1 ? DateTime.ParseExact(args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.Now);
level.Play();
Console.WriteLine("speaker: " + level.speaker.clip.name + ", loop " + level.speaker.loop + "\nactivator delay: " + level.activator.delay
    + " s\nbattle theme after firing: " + level.battleTheme.clip.name + "\nchristmas hat on: " + level.hats.christmas.activeSelf
    + "\nscore sent: " + level.leaderboard.sent.Contains(args[0]));

public class Level
{
    public AudioSource speaker, battleTheme;
    public ObjectActivator activator;
    public SeasonalHats hats;
    public LeaderboardController leaderboard;

    // As the loader does: the plug-in becomes a component, and its Awake runs.
    public static void LoadPlugin() => new GameObject("BepInEx_Manager").AddComponent<Plugin>();

    // Loads the scene and builds the objects that the patches look up, the same whatever the level.
    public Level(string name, DateTime time)
    {
        SceneManager.LoadScene(name);
        AudioClip levelMusic = new AudioClip { name = "level music" };
        Transform cube = Child(Child(Child(new GameObject("7 - Boss Arena").transform, "7 Nonstuff"), "Speakers"), "Cube");
        speaker = Child(cube, "Audio Source").gameObject.AddComponent<AudioSource>();
        speaker.clip = levelMusic;
        speaker.loop = true;
        activator = Child(cube, "Delay 2").gameObject.AddComponent<ObjectActivator>();
        activator.delay = 3;

        MusicManager music = new GameObject("Music Manager").AddComponent<MusicManager>();
        battleTheme = music.battleTheme = music.gameObject.AddComponent<AudioSource>();
        battleTheme.clip = levelMusic;

        Transform boss = new GameObject("Sisyphus").AddComponent<Sisyphus>().transform;
        hats = Child(boss, "Hats").gameObject.AddComponent<SeasonalHats>();
        hats.christmas = Child(hats.transform, "Christmas").gameObject;
        hats.christmas.SetActive(false);
        hats.time = time;

        leaderboard = new GameObject("Leaderboard").AddComponent<LeaderboardController>();
    }

    // What the game does once the level is loaded.
    public void Play()
    {
        SceneHelper.OnSceneLoaded();
        hats.Start();
        activator.Activate();
        leaderboard.SubmitLevelScore(SceneHelper.CurrentScene);
    }

    private static Transform Child(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        return child;
    }
}
