// Base of the tests that drive the real scene: each test gets a fresh save folder, the scene from the
// start's own builder, and the start's commands (Host) to press buttons and run frames.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly string m_SaveDir;
    private readonly StringWriter m_Printed = new StringWriter();
    private readonly TextWriter m_Console = Console.Out;

    protected SceneTest()
    {
        m_SaveDir = Path.Combine(Path.GetTempPath(), "hotpot-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOTPOT_DATA_DIR", m_SaveDir);
        Environment.SetEnvironmentVariable("HOTPOT_LANGUAGE", null);
        Environment.SetEnvironmentVariable("HOTPOT_SERVER", null);
        Console.SetOut(m_Printed);
        Restart();
    }

    /// <summary>The app is started again on the same save.</summary>
    protected void Restart()
    {
        // A new app starts with the round state of GameContext (statics) at its first values.
        GameContext.Reset();
        SceneBuilder.Build();
        Host.Frames(5);
    }

    /// <summary>What the stand-ins printed so far (share, URLs, billing...).</summary>
    protected string Printed
    {
        get { return m_Printed.ToString(); }
    }

    protected static GameDataManager Data
    {
        get { return HESingleton<GameDataManager>.Instance; }
    }

    protected static UIDirector Director
    {
        get { return HEUIManager<UIDirector>.Instance; }
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), "no active button " + name);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        Engine.Reset();
        try { Directory.Delete(m_SaveDir, true); } catch (IOException) { }
    }
}
