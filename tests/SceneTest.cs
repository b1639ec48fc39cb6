// Tests load the example's scenes and act as a user would: frames, taps, keys and the messages
// that buttons and other scene objects send. PlayerPrefs are kept in memory and cleared.
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Scenes.Register();
        Host.PrefsFile = null;
        Host.Reset();
        Host.Out = log;
        Screen.SetResolution(1280, 800, false);
        NguiMainContorller.onceDailyBonus = 0;
    }

    protected string Log => log.ToString();

    protected static void Load(string scene) => Host.Load(scene);
    protected static void Wait(float seconds) => Host.Run(seconds);
    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();

    /// <summary>The loaded scene stays until just before the delay is over, then the named one is loaded.</summary>
    protected static void LoadsAfter(float seconds, string scene)
    {
        var current = Host.Scene;
        Wait(seconds - 0.05f);
        Assert.Equal(current, Host.Scene);
        Wait(0.1f);
        Assert.Equal(scene, Host.Scene);
    }

    protected static void Tap(float x, float y)
    {
        Host.Tap(x, y);
        Host.Frame();
    }

    protected static void Key(KeyCode key)
    {
        Host.PressKey(key);
        Host.Run(2 * Host.Step);
    }

    /// <summary>A message as a button or another scene object sends it, then the frame ends.</summary>
    protected static void Send(string target, string method, object arg = null)
    {
        if (arg == null) Find(target).SendMessage(method); else Find(target).SendMessage(method, arg);
        Host.Frame();
    }
}
