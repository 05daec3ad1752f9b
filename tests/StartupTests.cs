/*
 * Adding Startup and running one frame must leave Intro01 as the loaded level.
 */
using UnityEngine;
using Xunit;

public class StartupTests : SceneTest
{
    [Fact]
    public void StartLoadsTheFirstScene()
    {
        Scene.Add<Startup>(new GameObject("Startup"));
        Host.RunFrame();
        Assert.Equal("Intro01", Application.loadedLevelName);
    }
}
