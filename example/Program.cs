// The start: plays the engine's part for the game's first scene, "LoadingSpash", and runs frames
// until the splash hands over to the menu. The save folder is ES2_FOLDER, so runs share one save.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

class Program
{
    static void Main()
    {
        // Loading the scene first clears any unkept root objects, so everything built below
        // survives into the splash scene.
        SceneManager.LoadScene("LoadingSpash");
        // A TotalCoin file in the save folder counts as an earlier save; this line only reports
        // which case applies.
        Console.WriteLine((ES2.Exists("TotalCoin") ? "reading the save in " : "first launch, seeding the save in ") + ES2.folder);

        var audio = new GameObject("Audio") { tag = "Audio" };
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioController>();
        new GameObject("SaveGame").AddComponent<SaveGameController>();
        new GameObject("Splash").AddComponent<SplashLoading>();
        var stick = new GameObject("StickLoading");
        // The stick stays inactive until its animation data, starting animation and controller are
        // all attached.
        stick.SetActive(false);
        var skeleton = stick.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset { animations = new Dictionary<string, float> { { "animation2", 0.8f }, { "animation", 0.5f } } };
        skeleton.AnimationName = "animation2";
        stick.AddComponent<StickLoadingController>();
        stick.SetActive(true);

        // t only labels the output and rises by the same 0.25 s each frame is run for, so the
        // fourth line prints 0.75s. The loop ends once the active scene's name changes.
        for (float t = 0; SceneManager.GetActiveScene().name == "LoadingSpash"; t += 0.25f)
        {
            // Track 0's current entry shows whether the stick's animation loops.
            Console.WriteLine($"{t,5:F2}s  scene {SceneManager.GetActiveScene().name}  stick {skeleton.AnimationName}{(skeleton.state.GetCurrent(0).loop ? " (looping)" : "")}");
            Host.Run(0.25f);
        }
        Console.WriteLine($"after the splash: scene {SceneManager.GetActiveScene().name}");
        Console.WriteLine($"read from the save: TotalCoin {GameManager.TotalCoin}, key_stage {GameManager.key_stage}, Tutorial {GameManager.Tutorial}");
        Host.Quit();
    }
}
