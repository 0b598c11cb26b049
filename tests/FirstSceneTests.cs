/*
 * Covers the splash screen, the loading animation and the save controller. Scenes switch through
 * SceneManager, time runs through Host, and saved values go through ES2 keys. The save tests build
 * a SaveGameController with Launch and check both directions: what a first launch writes, and what
 * a later launch reads back into GameManager's static fields.
 */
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
        // The splash waits two scaled seconds. After 1.9 s it is still showing, a full second at
        // time scale 0 adds nothing, and 0.2 s more at scale 1 brings the total to 2.1 and loads
        // Menu.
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

    [Fact]
    public void StickPlaysAnimation2OnceThenLoopsAnimation()
    {
        var stick = Build("Stick", typeof(SkeletonAnimation), typeof(StickLoadingController));
        var skeleton = stick.GetComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset { animations = new Dictionary<string, float> { { "animation2", 1 }, { "animation", 0.5f } } };
        skeleton.AnimationName = "animation2";
        stick.SetActive(true);
        // At 0.9 s the non-looping animation2 still plays, and by 1.1 s a looping animation has
        // replaced it. Two seconds later the very same track entry remains, so the loop is not set
        // again every frame.
        Host.Run(0.9f);
        Assert.Equal("animation2", skeleton.AnimationName);
        Assert.False(skeleton.state.GetCurrent(0).loop);
        Host.Run(0.2f);
        var looping = skeleton.state.GetCurrent(0);
        Assert.Equal("animation", looping.animation.name);
        Assert.True(looping.loop);
        Host.Run(2);
        Assert.Same(looping, skeleton.state.GetCurrent(0));
    }

    static SaveGameController Launch()
    {
        var save = Build("SaveGame", typeof(SaveGameController));
        save.SetActive(true);
        return save.GetComponent<SaveGameController>();
    }

    [Fact]
    public void FirstLaunchSeedsEveryKeyAndLaterLaunchesLoadThem()
    {
        // TotalCoin is set before the first launch, so the value seeded under TotalCoin is the 77
        // already in GameManager.
        GameManager.TotalCoin = 77;
        Launch();
        foreach (var key in new[] { "key_sound", "key_music", "LevelPlayer", "ExpEnemyDie", "levelUpgrade", "key_stage", "key_stageHard", "Tutorial", "BonusStage", "BonusStageHard", "numberHealth", "numberBigHealth", "TotalCoin", "indexVukhi", "Dog", "Tinker", "rate", "numberRate", "Key_numberkill" })
            Assert.True(ES2.Exists(key), key);
        Assert.Equal(77, ES2.Load<int>("TotalCoin"));
        Assert.Equal(GameManager.BonusStage, ES2.LoadArray<int>("BonusStage"));

        // The saved levelUpgrade has seven entries. After loading, GameManager holds ten, with -1
        // in the last three.
        ES2.Save(1234, "TotalCoin");
        ES2.Save(3, "Tutorial");
        ES2.Save(new[] { 2, 0, 1, -1, -1, -1, 0 }, "levelUpgrade");
        Host.Reset();
        Launch();
        Assert.Equal(1234, GameManager.TotalCoin);
        Assert.Equal(3, GameManager.Tutorial);
        Assert.Equal(new[] { 2, 0, 1, -1, -1, -1, 0, -1, -1, -1 }, GameManager.levelUpgrade);
    }

    [Fact]
    public void ASecondControllerDestroysItselfAndLoadsNothing()
    {
        var first = Launch();
        ES2.Save(500, "TotalCoin");
        var second = Launch();
        // The second controller is destroyed and instance stays the first. TotalCoin stays 0
        // because the 500 stored after the first launch is never loaded.
        Assert.True(second == null);
        Assert.Same(first, SaveGameController.instance);
        Assert.Equal(0, GameManager.TotalCoin);
    }

    [Fact]
    public void PauseSavesOnlyInGamePlayAndQuitSaves()
    {
        Launch();
        foreach (var scene in new[] { "LoadingSpash", "Menu", "GamePlay" })
        {
            SceneManager.LoadScene(scene);
            // TotalCoin rises to 1, 2 and 3 across the three scenes. Only a pause in GamePlay
            // saves, so the stored value is 0 until then and 3 after.
            GameManager.TotalCoin++;
            Host.Pause(true);
            Assert.Equal(scene == "GamePlay" ? 3 : 0, ES2.Load<int>("TotalCoin"));
        }
        GameManager.TotalCoin = 9;
        // Resuming from the pause does not save the 9; quitting does.
        Host.Pause(false);
        Assert.Equal(3, ES2.Load<int>("TotalCoin"));
        Host.Quit();
        Assert.Equal(9, ES2.Load<int>("TotalCoin"));
    }

    [Fact]
    public void EveryKeySavedComesBackToANewInstance()
    {
        Launch();
        // Every public static int field of GameManager is set to 41 and every int[] field to the
        // same ten values. These are saved, cleared with ResetGameManager, and loaded again by a
        // new controller.
        var fields = typeof(GameManager).GetFields();
        foreach (var f in fields)
        {
            if (f.FieldType == typeof(int)) f.SetValue(null, 41);
            if (f.FieldType == typeof(int[])) f.SetValue(null, new[] { 5, 4, 3, 2, 1, 0, 1, 2, 3, 4 });
        }
        SaveGameController.SaveGame();
        Host.Reset();
        ResetGameManager();
        Launch();
        // These are field names read by reflection, not save keys, hence levelPlayer here against
        // the key LevelPlayer above.
        foreach (var key in new[] { "key_sound", "key_music", "levelPlayer", "ExpEnemyDie", "key_stage", "key_stageHard", "Tutorial", "numberHealth", "numberBigHealth", "TotalCoin", "indexVukhi", "Dog", "Tinker", "rate", "numberRate", "Key_numberkill" })
            Assert.Equal(41, typeof(GameManager).GetField(key).GetValue(null));
        foreach (var key in new[] { "levelUpgrade", "BonusStage", "BonusStageHard" })
            Assert.Equal(new[] { 5, 4, 3, 2, 1, 0, 1, 2, 3, 4 }, typeof(GameManager).GetField(key).GetValue(null));
    }
}
