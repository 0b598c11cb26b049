using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FirstSceneTests : Scene
{
    [Fact]
    public void SplashLoadsTheMenuAfterTwoSecondsOfScaledTime()
    {
        SceneManager.LoadScene("LoadingSpash");
        Build("Splash", typeof(SplashLoading)).SetActive(true);
        Host.Run(1.9f);
        Assert.Equal("LoadingSpash", SceneManager.GetActiveScene().name);
        Time.timeScale = 0;
        Host.Run(1);
        Assert.Equal("LoadingSpash", SceneManager.GetActiveScene().name);
        Time.timeScale = 1;
        Host.Run(0.2f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
