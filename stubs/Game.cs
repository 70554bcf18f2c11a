// Stand-ins for the game's own classes, whose assembly can't be had: only what the patches and
// the host use, no game logic.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T Instance { get; private set; }

    protected void Awake() => Instance = (T)this;
}

public class MusicManager : MonoSingleton<MusicManager>
{
    public AudioSource battleTheme;
}

public class ObjectActivator : MonoBehaviour
{
    public class Events
    {
        public UnityEvent onActivate = new UnityEvent();
    }

    public float delay;
    public Events events = new Events();

    public void Activate() => events.onActivate.Invoke();
}

public class Sisyphus : MonoBehaviour { }

public class SeasonalHats : MonoBehaviour
{
    public GameObject christmas;
    public DateTime time = DateTime.Now;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() { }
}

public static class SceneHelper
{
    public static string CurrentScene => SceneManager.GetActiveScene().name;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnSceneLoaded() { }
}

// Keeps the level names whose scores the online leaderboard would get.
public class LeaderboardController : MonoBehaviour
{
    public readonly List<string> sent = new List<string>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubmitLevelScore(string levelName) => sent.Add(levelName);
}
