using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene through the example's scene code and drives it with the example's commands.
static class Game
{
    public static void Start(string scene, params (string key, int value)[] progress)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in progress)
            PlayerPrefs.SetInt(key, value);
        foreach (var key in Enum.GetValues<KeyCode>())
            Input.Release(key);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Scenes.Load(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    public static GameObject Find(string name) => Scenes.Find(name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static bool Shown(string name) => Find(name).activeInHierarchy;
}
