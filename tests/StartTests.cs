using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void LogoFadesIntoTheNextSceneOfTheBuildList()
    {
        Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        Host.Reset();
        Host.BuildList = new[] { "Logo_quavoTec", "Splash" };
        Host.SceneBuilder = name =>
        {
            if (name == "Logo_quavoTec") new GameObject("GameManager").AddComponent<Fading>().gameObject.AddComponent<SplashWait>();
        };
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Host.Frame();

        Host.Run(0.9f);
        Assert.Equal("Logo_quavoTec", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
