using System;
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a fresh player, the example's scene builders, and typed commands.
/// </summary>
public abstract class Play
{
    static Play() => Scenes.Register();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        GS.Available = true;
        GameSparksService.isAuthorized = false;
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
        Time.timeScale = 1f;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    protected static void Do(string command) => Program.Run(command);

    protected static T Find<T>(string objectName = null) where T : Component =>
        Engine.sceneObjects.Where(o => objectName == null || o.name == objectName).SelectMany(o => o.GetComponents<T>()).First();

    protected static string Text(string objectName) => Find<UILabel>(objectName).text;
}
