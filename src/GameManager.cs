using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Game state shared by every scene. SaveGameController stores and loads the lasting values; the
/// per-run counters are reset by GamePlayController when a stage starts.
/// </summary>
public class GameManager {
    public static int stage = 1;
    public static int map = 1;
    public static bool isHard;
    // 1 is on.
    public static int key_sound = 1;
    public static int key_music = 1;
    public static int levelPlayer = 1;
    public static int ExpEnemyDie;
    public static int Key_numberkill;
    // Level per weapon 0..9, -1 not owned; weapon 0 is free and equipped at first.
    public static int[] levelUpgrade = new int[] { 0, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public static int key_stage = 1;
    public static int key_stageHard = 1;
    public static int Tutorial;
    // One entry per stage, stages 1 to 60 and the endless stage 61; -1 is a stage never cleared.
    public static int[] BonusStage = Enumerable.Repeat(-1, 61).ToArray();
    public static int[] BonusStageHard = Enumerable.Repeat(-1, 61).ToArray();
    public static int numberHealth;
    public static int numberBigHealth;
    public static int TotalCoin;
    public static int indexVukhi;
    public static int Dog;
    public static int Tinker;
    public static int rate;
    public static int numberRate;
    public static List<GameObject> AllEnemy = new List<GameObject>();
    public static List<GameObject> AllBoom = new List<GameObject>();
    public static int numberKill;
    public static int TotalgoldStage;
    public static int CoinBonusEnemyDie;
    public static float hesotangdame = 1;
    public static bool isBossDeath;
    public static bool isWin;

}
