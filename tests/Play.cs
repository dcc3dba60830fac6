/*
 * Base of every test class: its static constructor registers the scene builders once, and its
 * constructor, which xUnit runs for each test, resets the static state that engine, prefs, input
 * and backend share. Because that state is static, the assembly attribute runs the tests one at a
 * time.
 */
using System;
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a fresh player on a fresh backend, the example's scene
/// builders, and the example's typed commands.
/// </summary>
public abstract class Play
{
    static Play() => Scenes.Register();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        GS.Available = true;
        GS.players.Clear();
        GS.current = null;
        GSParams.globalRecordList.Clear();
        GSParams.aroundRecordList.Clear();
        GameSparksService.isAuthorized = false;
        GameServices.unlocked.Clear();
        // A fixed id in place of the random one SystemInfo starts with.
        SystemInfo.deviceUniqueIdentifier = "this-device";
        foreach (var axis in new[] { "Horizontal", "Vertical", "Jump", "Fire1" }) Input.SetAxis(axis, 0f);
        CharacterBehaviour.direction = Directions.Right;
        Application.quitRequested = false;
        Time.timeScale = 1f;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Loads a level and waits for its intro to end.</summary>
    protected static void Level(string level = "Level1_01_build")
    {
        Load(level);
        // 2.1 s is just past the intro, after which the level is in PLAYING.
        Engine.Run(2.1f);
    }

    protected static void Do(string command) => Program.Run(command);

    protected static GameObject Object(string name) => Engine.sceneObjects.First(o => o.name == name);

    /// <summary>
    /// Each lookup uses First, so a missing object or component throws, and of several matches the
    /// first in scene order wins.
    /// </summary>
    protected static T Find<T>(string objectName = null) =>
        Engine.sceneObjects.Where(o => objectName == null || o.name == objectName).SelectMany(o => o.GetComponents<T>()).First();

    /// <summary>
    /// parentName picks one label among objects that share a name, such as Deaths under
    /// CompletedLevelUI.
    /// </summary>
    protected static string Text(string objectName, string parentName = null) =>
        Engine.sceneObjects.Where(o => o.name == objectName && (parentName == null || o.transform.parent?.name == parentName)).Select(o => o.GetComponent<UILabel>()).First().text;

    protected static Vector3 Position => CharacterManager.Instance.transform.position;

    protected static Vector2 Velocity => CharacterManager.Instance.GetComponent<Rigidbody2D>().velocity;
}
