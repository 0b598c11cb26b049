/*
 * Exercises the GamePlay scene. Stage, from the Scene base, starts a stage and returns its
 * controller, whose HUD text meshes, panels and buttons the tests read. Music is found by the
 * Audio tag, and a button counts as usable when its Collider is enabled. Win flows call Win and
 * run Host past the 2.5 s panel delay, and Clear measures the coins one clear pays. The rating and
 * ad checks read counters on UniRate.Instance and AdsVideoController.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePlayTests : Scene
{
    static AudioSource Music => GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>();

    static bool Enabled(string button) => GameObject.Find(button).GetComponent<Collider>().enabled;

    [Fact]
    public void StageStartSetsMusicAdCountersSkillsDogBackgroundWeatherAndTutorial()
    {
        // Leftover counters, an old enemy and a cleared ad flag are set first, so the asserts show
        // that starting stage 25 zeroes them, loads an ad and raises numberRate from 2 to 3.
        GameManager.indexVukhi = 4;
        GameManager.Dog = 1;
        GameManager.numberKill = 5;
        GameManager.TotalgoldStage = 5;
        GameManager.AllEnemy.Add(new GameObject("old"));
        GameManager.numberRate = 2;
        AdsVideoController.loaded = false;
        var gp = Stage(25);
        Assert.Contains(Music.clip, gp.AudioClipClip.Take(3));
        Assert.True(Music.isPlaying);
        Assert.True(AdsVideoController.loaded);
        Assert.Equal(0, GameManager.numberKill + GameManager.TotalgoldStage + GameManager.AllEnemy.Count);
        Assert.Equal(3, GameManager.numberRate);
        // indexVukhi 4 gives the kiem skill sprites and Dog 1 shows the dog. Of the HUD buttons,
        // only Attack starts enabled.
        Assert.Equal("BT_skill1_kiem", gp.skill1.spriteName);
        Assert.Equal("BT_skill2_kiem", gp.skill2.spriteName);
        Assert.True(gp.DOG.activeSelf);
        Assert.Equal("25", gp.texhMeshStage.text);
        Assert.Equal(gp.pointBg, GameObject.Find("BG/2(Clone)").transform.parent);
        Assert.True(Enabled("Attack"));
        Assert.DoesNotContain(true, new[] { "Skill1", "Skill2", "HelpHealth", "Pause", "Slide" }.Select(Enabled));

        var weathers = new HashSet<string>();
        // Forty starts of stage 61 must each show Endless, hide the dog and hold at most one
        // weather child. Together they must produce all three weather prefabs and the case with
        // none, which depends on the random pick reaching each of the four outcomes in 40 tries.
        for (int i = 0; i < 40; i++)
        {
            Host.Reset();
            GameManager.Dog = 0;
            gp = Stage(61);
            Assert.Equal("Endless", gp.texhMeshStage.text);
            Assert.False(gp.DOG.activeSelf);
            var weather = gp.pointWeather.children.Select(c => c.gameObject.name).ToList();
            Assert.True(weather.Count <= 1);
            weathers.Add(weather.FirstOrDefault() ?? "none");
        }
        Assert.Equal(new[] { "Weather/0(Clone)", "Weather/1(Clone)", "Weather/2(Clone)", "none" }.OrderBy(w => w), weathers.OrderBy(w => w));
    }

    [Fact]
    public void HudShowsLevelCoinsAndPotionsEachFrame()
    {
        var gp = Stage(1);
        GameManager.levelPlayer = 7;
        GameManager.TotalCoin = 1200;
        GameManager.numberHealth = 3;
        GameManager.numberBigHealth = 2;
        // One frame is enough for the HUD to copy level, coins and both potion counts.
        Host.Frame(0.1f);
        Assert.Equal(new[] { "7", "1200", "3", "2" }, new[] { gp.texhMeshlevelPlayer, gp.texhMeshTotalcoin, gp.texhMeshnumberHealth, gp.texhMeshnumberBigHeath }.Select(t => t.text));
    }

    [Fact]
    public void PauseStopsTimeSpeedTogglesAndContinueResumesAtTheChosenSpeed()
    {
        var gp = Stage(1);
        var button = Build("Speed", typeof(tk2dUIItem), typeof(tk2dSprite));
        var item = button.GetComponent<tk2dUIItem>();
        // MyTimeScale switches between 1 and 1.3 and sets the sprite to x2 or x1. The press made
        // during the pause leaves the scale at 0 and changes nothing, since Continue restores 1.3
        // and the next press gives 1.
        gp.MyTimeScale(item);
        Assert.Equal(1.3f, Time.timeScale);
        Assert.Equal("x2", button.GetComponent<tk2dSprite>().spriteName);
        gp.OnclickPause();
        Assert.True(gp.systemPause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        gp.MyTimeScale(item);
        Assert.Equal(0, Time.timeScale);
        gp.OnclickContinue();
        Assert.False(gp.systemPause.activeSelf);
        Assert.Equal(1.3f, Time.timeScale);
        gp.MyTimeScale(item);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("x1", button.GetComponent<tk2dSprite>().spriteName);
    }

    [Fact]
    public void PausePanelShowsAndSwitchesSoundAndMusic()
    {
        Stage(1);
        GameManager.key_sound = 0;
        var panel = Build("systemPause", typeof(EffectOfsystemPause));
        var icons = panel.GetComponent<EffectOfsystemPause>().sound_music;
        var sound = AudioController.Instance.SoundEffect;
        panel.SetActive(true);
        bool[] Shown() => icons.Take(4).Select(i => i.activeSelf).ToArray();
        // With key_sound 0, the second and third of the first four icons show. OnclickMusicOn
        // mutes the music and sets key_music to 0, and OnclickMusicOff unmutes it and sets 1.
        // OnclickSoundOff stops the sound effect and swaps the icons. After OnclickSoundOn,
        // key_sound is 0 and the first icon pattern is back.
        Assert.Equal(new[] { false, true, true, false }, Shown());
        panel.SendMessage("OnclickMusicOn", null);
        Assert.True(Music.mute);
        Assert.Equal(0, GameManager.key_music);
        panel.SendMessage("OnclickSoundOff", null);
        Assert.Equal(new[] { true, false, false, true }, Shown());
        Assert.False(sound.isPlaying);
        panel.SendMessage("OnclickMusicOff", null);
        Assert.False(Music.mute);
        Assert.Equal(1, GameManager.key_music);
        Assert.True(sound.isPlaying);
        Host.Run(1.1f);
        panel.SendMessage("OnclickSoundOn", null);
        Assert.True(sound.isPlaying);
        Assert.Equal(0, GameManager.key_sound);
        Assert.Equal(new[] { false, true, true, false }, Shown());
    }

    [Fact]
    public void WinShowsThePanelAfterTwoAndAHalfSecondsAndMovesTheStageOn()
    {
        GameManager.TotalCoin = 1000;
        GameManager.numberKill = 0;
        // The save controller is needed so the stage reached is written to ES2.
        Launch();
        var gp = Stage(5);
        GameManager.numberKill = 12;
        GameManager.TotalgoldStage = 340;
        gp.Win();
        Assert.True(AudioController.Instance.SoundEffect.isPlaying);
        // The panel appears between 2.4 and 2.6 s and shows the 12 kills, the 340 gold and the 500
        // bonus for stage 5. TotalCoin gains only the bonus: 1000 + 500.
        Host.Run(2.4f);
        Assert.False(gp.systemWin.activeSelf);
        Host.Run(0.2f);
        Assert.True(gp.systemWin.activeSelf);
        Assert.Equal(new[] { "12", "340", "500" }, gp.texhMeshWinLose.Take(3).Select(t => t.text));
        Assert.Equal(6, GameManager.stage);
        Assert.Equal(6, GameManager.key_stage);
        Assert.Equal(6, ES2.Load<int>("key_stage"));
        Assert.Equal(1500, GameManager.TotalCoin);
        // The win also sets Tutorial to 1, shows the hand and disables replay.
        Assert.Equal(1, GameManager.Tutorial);
        Assert.True(gp.HandTutorial.activeSelf);
        Assert.False(Enabled("replay"));
    }

    static void Launch() => Build("SaveGame", typeof(SaveGameController)).SetActive(true);

    /// <summary>
    /// Starts the stage, wins and runs 2.6 s, past the panel delay, then returns what TotalCoin
    /// gained.
    /// </summary>
    static int Clear(int stage)
    {
        Host.Reset();
        int coins = GameManager.TotalCoin;
        Stage(stage).Win();
        Host.Run(2.6f);
        return GameManager.TotalCoin - coins;
    }

    [Fact]
    public void BonusIsPaidInFullOnTheFirstClearOfAStageAndAFifthAfter()
    {
        // A first clear of stage 5 pays 500 and a repeat 100, a fifth. Stages 59 and 60 pay 20000
        // and 30000 and move key_stage to 60, while 61 pays nothing and leaves BonusStage[60] at
        // 0.
        Assert.Equal(500, Clear(5));
        Assert.Equal(100, Clear(5));
        Assert.Equal(20000, Clear(59));
        Assert.Equal(30000, Clear(60));
        Assert.Equal(60, GameManager.key_stage);
        Assert.Equal((0, 0), (Clear(61), GameManager.BonusStage[60]));
        // Hard mode keeps its own records: stage 5 pays 500 again, then 100, and key_stageHard
        // moves to 6.
        GameManager.isHard = true;
        Assert.Equal(500, Clear(5));
        Assert.Equal(100, Clear(5));
        Assert.Equal(6, GameManager.key_stageHard);
        Assert.Equal((0, 0), (Clear(61), GameManager.BonusStageHard[60]));
    }

    [Fact]
    public void EveryThirdPlayPromptsForARatingUntilTriedElseAnAdShows()
    {
        AdsVideoController.shown = 0;
        UniRate.Instance.prompts = 0;
        UniRate.Instance.userTapsRate = false;
        // Starting a stage raised numberRate from 2 to 3 in the first test, so these clears run
        // with 1, 3, 4, 6 and 9. Only the plays at 3 and 6 prompt, and only the tapped prompt at 6
        // sets rate to 1. The plays at 4 and 9 show an ad.
        GameManager.numberRate = 0;
        Clear(1);
        Assert.Equal(0, UniRate.Instance.prompts + AdsVideoController.shown);
        GameManager.numberRate = 2;
        Clear(1);
        Assert.Equal(1, UniRate.Instance.prompts);
        Assert.Equal(0, GameManager.rate);
        GameManager.numberRate = 3;
        Clear(1);
        Assert.Equal(1, AdsVideoController.shown);
        UniRate.Instance.userTapsRate = true;
        GameManager.numberRate = 5;
        Clear(1);
        Assert.Equal(2, UniRate.Instance.prompts);
        Assert.Equal(1, GameManager.rate);
        GameManager.numberRate = 8;
        Clear(1);
        Assert.Equal(2, UniRate.Instance.prompts);
        Assert.Equal(2, AdsVideoController.shown);
    }

    [Fact]
    public void PlayerDeathPutsTheLosePanelUnderPointMidOnce()
    {
        var gp = Stage(1);
        var player = Build("Player", typeof(PlayerController));
        player.SetActive(true);
        var pc = player.GetComponent<PlayerController>();
        // One hit of 60 on 100 health leaves no panel. After two more hits, exactly one systemLose
        // clone sits at pointMid's local origin, so the extra hit on a dead player adds no second
        // panel.
        pc.health = 100;
        pc.Hit_Enemy(60);
        Assert.Empty(gp.pointMid.children);
        pc.Hit_Enemy(60);
        pc.Hit_Enemy(60);
        var lose = Assert.Single(gp.pointMid.children);
        Assert.Equal("systemLose(Clone)", lose.gameObject.name);
        Assert.Equal(Vector3.zero, lose.localPosition);
    }

    [Fact]
    public void NavigationLoadsScenesAndTheOldControllerUnsubscribes()
    {
        // Map loads SelectMap. Restart keeps stage 7 and Next raises it to 8, and both load
        // GamePlay.
        Stage(7).OnclickMap();
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
        Stage(7).OnclickRestart();
        Assert.Equal(7, GameManager.stage);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Stage(7).OnclickNext();
        Assert.Equal(8, GameManager.stage);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        // A tapped rating prompt after those scenes were left must keep rate at 0, so none of the
        // left controllers still answers it.
        UniRate.Instance.userTapsRate = true;
        UniRate.Instance.PromptIfNetworkAvailable();
        Assert.Equal(0, GameManager.rate);
    }

    [Fact]
    public void SpawnedEnemiesCountTheirKillsAndABossDeathWins()
    {
        var gp = Stage(1);
        var enemy = Build("Enemy", typeof(EnemyController));
        enemy.tag = "Enemy";
        enemy.GetComponent<EnemyController>().health = 100;
        var boss = Build("Boss", typeof(EnemyController));
        boss.tag = "Boss";
        boss.GetComponent<EnemyController>().health = 100;
        // Spawning must put two enemies in AllEnemy, both at the spawner's (3, 1).
        gp._spawn.enemies = new[] { enemy, boss };
        gp._spawn.transform.position = new Vector3(3, 1, 0);
        gp.SinhStage1();
        Assert.Equal(2, GameManager.AllEnemy.Count);
        Assert.All(GameManager.AllEnemy, e => Assert.Equal(new Vector3(3, 1, 0), e.transform.position));
        var first = GameManager.AllEnemy[0].GetComponent<EnemyController>();
        // Three hits of 60 on 100 health count a single kill, and the dead enemy is destroyed by
        // the next frame.
        first.Hit_Player(60, true, 2);
        Assert.Equal(0, GameManager.numberKill);
        first.Hit_Player(60, true, 2);
        first.Hit_Player(60, true, 2);
        Assert.Equal(1, GameManager.numberKill);
        Host.Frame(0.01f);
        Assert.True(first == null);
        // The remaining entry dies from one hit of 100 and sets isBossDeath. 2.6 s later AllEnemy
        // is empty and the win panel is open.
        GameManager.AllEnemy[0].GetComponent<EnemyController>().Hit_Player(100, true, 0);
        Assert.True(GameManager.isBossDeath);
        Host.Run(2.6f);
        Assert.Empty(GameManager.AllEnemy);
        Assert.True(gp.systemWin.activeSelf);
    }

    [Fact]
    public void WinPanelOpensOnRealTimeWhileTimeIsStopped()
    {
        var panel = Build("systemWin", typeof(EffectOfsystemWinLose));
        var effect = panel.GetComponent<EffectOfsystemWinLose>();
        var tab = effect.tab_center.AddComponent<tk2dSprite>();
        tab.scale = new Vector3(1, 0, 1);
        effect.inTab_center.transform.localScale = new Vector3(1, 0, 1);
        // At time scale 0 the tab still grows in y: roughly half after 0.4 s and fully after 0.8
        // s, so the opening runs on unscaled time.
        Time.timeScale = 0;
        panel.SetActive(true);
        Host.Run(0.4f);
        Assert.InRange(tab.scale.y, 0.45f, 0.6f);
        Host.Run(0.4f);
        Assert.Equal(1, tab.scale.y);
        Assert.Equal(1, effect.inTab_center.transform.localScale.y);
    }
}
