/*
 * Drives the game from tests through Host. Start resets Host and PlayerPrefs, stores the given
 * prefs, seeds Random, loads the scene and steps once. The other helpers find objects by name,
 * click, count logged lines, or reach the player's controller and rigidbody. Tests share Host and
 * PlayerPrefs, so parallel test runs are turned off for the assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example as the game would meet it, with the given stored prefs.
public static class Game
{
    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        // A fixed seed makes each run take the same random draws.
        Random.InitState(1);
        Host.SceneBuilder = Scenes.For;
        Host.LoadScene(scene);
        Host.Step();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Returns null when no object has the name, but an object without a Text component makes the
    /// .text access throw.
    /// </summary>
    public static string Text(string name) => Find(name)?.GetComponent<Text>().text;

    public static bool Shown(string name) => Find(name) != null;

    public static void Click(string name)
    {
        Assert.True(Host.Click(name), "could not click " + name);
        Host.Step();
    }

    // Waits out the loading screen and checks the scene it loaded.
    public static void AssertLoaded(string scene)
    {
        Host.Run(1.1f);
        Assert.Equal(scene, Host.SceneName);
    }

    public static int Count(string line) => Host.Lines.Count(l => l == line);

    public static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
}

// The player of a loaded level.
public static class Player
{
    public static PlayerController Control => Object.FindObjectOfType<PlayerController>();

    public static Vector3 Position => Control.transform.position;

    public static void Put(float x, float y)
    {
        Control.transform.position = new Vector3(x, y, 0);
        Control.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public static void Hold(string key, float seconds) => Program.Hold(key, seconds);

    /// <summary>
    /// A press holds the key for a single frame time, so it starts an action such as a jump without
    /// keeping the key held.
    /// </summary>
    public static void Press(string key) => Program.Hold(key, Host.FrameTime);

    public static float VelocityY => Control.GetComponent<Rigidbody2D>().velocity.y;
}
