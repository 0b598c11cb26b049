/*
 * Runs the shop scene: a weapon list with buy, upgrade and equip actions, an item list with health
 * packs and pets, and coin packs bought through InappController, all reading and writing the
 * static counters in GameManager and saving through SaveGameController. Start builds the first
 * view from GameManager.indexVukhi and GameManager.levelUpgrade, and Update redraws coins, health
 * counts, locks, levels, damage text and upgrade hints every frame. Click handlers set the
 * selected indices id, indexItem and indexGold, which the later dialog and buy handlers read, so a
 * selection comes before its purchase. A tutorial path steps GameManager.Tutorial and a local
 * tutorialShop counter through hand hints while colliders are switched off and on. A pooled Spine
 * stick on the demo table previews the selected weapon and plays a skill animation when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using UnityEngine.SceneManagement;
using Spine.Unity;
using Spine;

public class ShopController : MonoBehaviour
{
    [Header ("---Prefab GameObject---")]
    public GameObject[] Sticks;
    [Header ("---Inspector GameObject---")]
    public GameObject DemoTable;

    

    [Header ("---Privte Variable---")]
    private PathologicalGames.SpawnPool pool;

    /// <summary>
    /// Index of the selected weapon, 0 to 9; it starts as the equipped weapon and indexes every
    /// per-weapon table and array here.
    /// </summary>
    int id;
    /// <summary>
    /// Selected coin pack index, set by onClickGoldList.
    /// </summary>
    int indexGold;
    /// <summary>
    /// Selected item, 0 to 3, set by onClickItemList and used to index the item dialog arrays and
    /// the switch in ObclickBuyItemInDialog.
    /// </summary>
    int indexItem;
    /// <summary>
    /// Last skill played on the demo table, kept so onClickDemoTable does not play the same skill
    /// twice in a row.
    /// </summary>
    string currentAnimationName;

    /// <summary>
    /// Index 0 is the looping idle; indices 1 and 2 are the skills onClickDemoTable picks between.
    /// </summary>
    readonly string[] AnimationName = { "idle", "skill1", "skill2" };
     /// <summary>
     /// One row per weapon and one sprite per level 0 to 5, with levels 0 and 1 sharing a sprite;
     /// read as [weapon][GameManager.levelUpgrade].
     /// </summary>
     readonly string[][] SpriteWeapon = new string[][] {
         new string[]{"icon_nam dam a", "icon_nam dam a", "icon_nam dam b", "icon_nam dam c", "icon_nam dam d", "icon_nam dam e" } ,
         new string[]{"items_stick1", "items_stick1", "items_stick2", "items_stick3", "items_stick4", "items_stick5" } ,
         new string[]{"items_claw1", "items_claw1", "items_claw2", "items_claw3", "items_claw4", "items_claw5" } ,
         new string[]{"items_dai dao1", "items_dai dao1", "items_dai dao2", "items_dai dao3", "items_dai dao4", "items_dai dao5" } ,
         new string[]{"icon_kiem a", "icon_kiem a", "icon_kiem b", "icon_kiem c", "icon_kiem d", "icon_kiem e" } ,
         new string[]{"icon_dao a", "icon_dao a", "icon_dao b", "icon_dao c", "icon_dao d", "icon_dao e" } ,
         new string[]{"icon_cung a", "icon_cung a", "icon_cung b", "icon_cung c", "icon_cung d", "icon_cung e" } ,
         new string[]{"items_kich1", "items_kich1", "items_kich2", "items_kich3", "items_kich4", "items_kich5" } ,
         new string[]{"items_axe1", "items_axe1", "items_axe2", "items_axe3", "items_axe4", "items_axe5" } ,
         new string[]{"items_zed1", "items_zed1", "items_zed2", "items_zed3", "items_zed4", "items_zed5" } ,

   };
     /// <summary>
     /// Per weapon: index 0 is the price to buy it, index n from 1 to 5 is the cost to reach level
     /// n, and index 6 is a 0 read at level 5. The shown price is [level + 1], so an unowned weapon
     /// at level -1 shows its buy price: weapon 1 shows 9000 before purchase and 2000 right after.
     /// </summary>
     int[][] numberUpgradeWeapon = new int[][] {

        new int[] { 0, 5000, 12000, 30000, 50000, 120000, 0 },
        new int[] { 9000, 2000, 3000, 4000, 6000, 8000, 0 },
        new int[] { 20000, 5000, 7000, 10000, 12000, 15000, 0 },
        new int[] { 40000, 10000, 14000, 19000, 24000, 25000, 0 },
        new int[] { 85000, 15000, 28000, 32000, 38000, 45000, 0 },
        new int[] { 170000, 30000, 40000, 55000, 75000, 90000, 0 },
        new int[] { 300000, 50000, 70000, 95000, 110000, 140000, 0 },
        new int[] { 350000, 70000, 90000, 110000, 140000, 180000, 0 },
        new int[] { 420000, 100000, 120000, 140000, 180000, 250000, 0 },
        new int[] { 550000, 120000, 160000, 200000, 250000, 350000, 0 },
     };
    /// <summary>
    /// Damage text per weapon and level 0 to 5; row 0 holds percentages, the other rows plain
    /// numbers.
    /// </summary>
    string[][] damageVukhi = new string[][] {
        new string[] { "0%", "10%", "25%", "45%", "70%", "100%" } ,
        new string[] { "150", "300", "450", "600", "850", "1050" } ,
        new string[] { "650", "800", "1100", "1400", "1700", "2100" } ,
        new string[] { "1500", "1900", "2500", "3300", "4300", "5500" } ,
        new string[] { "4000", "5000", "6500", "8000", "9500", "11500" } ,
        new string[] { "7500", "9000", "12500", "14000", "17000", "20000" } ,
        new string[] { "16000", "20000", "25000", "32000", "40000", "50000" } ,
        new string[] { "24000", "32000", "42000", "52000", "62000", "75000" } ,
        new string[] { "33000", "45000", "58000", "72000", "85000", "100000" } ,
        new string[] { "45000", "60000", "75000", "95000", "115000", "140000" } ,
   };

    /// <summary>
    /// Object names looked up with GameObject.Find to switch colliders during the tutorial; index 6
    /// is the one turned back on at tutorial step 3.
    /// </summary>
    readonly string[] GameobjectName = { "btn-back", "upweapon", "downitem", "downgold", "scroll", "content-item1", "content-item2", "content-item3", "addcoin", "btnClose", "content-item4" };
    /// <summary>
    /// Weapon 0's upgrade text, indexed by its current level 0 to 4, so it describes the next
    /// level: at level 0 it reads 10%, the value in damageVukhi[0][1].
    /// </summary>
    string[] DesUpgrade = { "INCREASE 10% DAMAGE OF PLAYER", "INCREASE 25% DAMAGE OF PLAYER", "INCREASE 45% DAMAGE OF PLAYER", "INCREASE 70% DAMAGE OF PLAYER", "INCREASE 100% DAMAGE OF PLAYER" };
     /// <summary>
     /// Texts for weapons 1 to 9, indexed by id - 1.
     /// </summary>
     string[] DesUpgrade1 = { "INCREASE DAMAGE OF THE STAFF", "INCREASE DAMAGE OF THE CLAW", "INCREASE DAMAGE OF THE GUAN DAO", "INCREASE DAMAGE OF THE SWORD", "INCREASE DAMAGE OF THE CLOUD SWORD", "INCREASE DAMAGE OF THE CROSSBOW", "INCREASE DAMAGE OF THE PIKE", "INCREASE DAMAGE OF THE AXE", "INCREASE DAMAGE OF THE ZED" };
    /// <summary>
    /// Sprite names for the four items, indexed by indexItem.
    /// </summary>
    string[] imageItem = { "items_blood a", "items_blood b", "item_dog", "items_tingker bell" };
    /// <summary>
    /// Parallel to imageItem and DesPriceItem by the selected item indexItem; entry 3 is shown as a real-money
    /// price, not coins.
    /// </summary>
    string[] numberPriceItem = { "1000", "5000", "100000", "19,99$" };
     /// <summary>
     /// Item dialog descriptions, indexed by indexItem.
     /// </summary>
     string[] DesPriceItem = { "INCREASE 4000 HEALTH", "INCREASE 20000 HEALTH", "DOG - AUTOMATIC PICK COINS AND INCREASE 20% COINS DROP ", "AN ANGEL - INCREASE 15% HEALTH MAX AND BUFF 2% HEALTH MAX" };
    /// <summary>
    /// Per-weapon max markers: at level 5 SpriteMax is shown and CoinMax, the price display, is
    /// hidden.
    /// </summary>
    public GameObject[] SpriteMax;
    public GameObject[] CoinMax;
    public tk2dTextMesh texhMeshTotalCoin;
    public GameObject[] HandTutorial;
    public GameObject[] systemAllShop;
    public GameObject[] btnAllShopON;
    public GameObject[] btnAllShopOFF;
    public GameObject[] systemtheoShop;
    public GameObject[] WeaponUp;
    public GameObject[] WeaponDown;
    public GameObject[] ItemUp;
    public GameObject[] ItemDown;
    public GameObject[] GoldUp;
    public GameObject[] GoldDown;
    public GameObject[] UpgradeAnimation;
    /// <summary>
    /// Per-weapon price labels, set to numberUpgradeWeapon[i][level + 1] by Start and after each
    /// purchase.
    /// </summary>
    public tk2dTextMesh[] texhMeshCoinUpgrade;
    public tk2dTextMesh[] damageweapon;
    public tk2dTextMesh[] lvVukhi;
    /// <summary>
    /// Lock overlays, hidden by Update once a weapon's level is 0 or more.
    /// </summary>
    public GameObject[] Lockkhoa;
    /// <summary>
    /// Icons for weapons 1 to 9 at index weapon - 1; weapon 0 has none.
    /// </summary>
    public tk2dSprite[] imgWeapon;
    public GameObject EquipOneWeapon;
    public GameObject btnQuipWeapon;
    /// <summary>
    /// Open shop tab: 0 weapons, 1 items, 2 coins, applied by checkbtnShop.
    /// </summary>
    int indexbtnShop;
    /// <summary>
    /// Local position of the equipped marker EquipOneWeapon for each weapon row, about 1.07 units
    /// apart on y.
    /// </summary>
    Vector3[] posWeapon = { new Vector3(0.4f, -1.05f, 0), new Vector3(0.4f, -2.13f, 0), new Vector3(0.4f, -3.16f, 0), new Vector3(0.4f, -4.22f, 0), new Vector3(0.4f, -5.3f, 0), new Vector3(0.4f, -6.35f, 0), new Vector3(0.4f, -7.41f, 0), new Vector3(0.4f, -8.48f, 0), new Vector3(0.4f, -9.55f, 0), new Vector3(0.4f, -10.64f, 0) };
    // Upgrade
    public GameObject SystemUpgrade;
    /// <summary>
    /// The item dialog opens and closes with SetActive, while SystemUpgrade is shown by moving it
    /// to the origin and hidden by moving it to y = 10.
    /// </summary>
    public GameObject SystemItem;
    public tk2dTextMesh texhMeshCoinUpgradeInDialog;
    public tk2dSprite ImageUpgradeNow;
    public tk2dSprite ImageUpgradeNext;
    public tk2dTextMesh texhMeshNow;
    public tk2dTextMesh texhMeshHealth;
    public tk2dTextMesh texhMeshHealthMax;
    public tk2dTextMesh texhMeshNext;
    public GameObject btnBuyWeapon;
    public tk2dTextMesh texhMeshDesUpgrade;
    public tk2dTextMesh priceItemInDialog;
    public tk2dTextMesh DesItemInDialog;
    public tk2dSprite ImageBuyItem;

    /// <summary>
    /// Pet objects shown by Update once GameManager.Tinker or GameManager.Dog is above 0; in
    /// CoinTinkerAndCoinDog index 0 is the dog's price coin and 1 the tinker's, hidden at the same
    /// time.
    /// </summary>
    public GameObject Tinker;
    public GameObject Dog;
    public GameObject[] CoinTinkerAndCoinDog;

    /// <summary>
    /// Counts tutorial clicks inside this scene; each step checks it together with
    /// GameManager.Tutorial so that a step fires once.
    /// </summary>
    int tutorialShop;
    public GameObject CoinAnHien;
    /// <summary>
    /// True while a demo skill animation plays; it blocks new demo clicks and weapon selection
    /// until AnimationComplete clears it.
    /// </summary>
    bool isClickDemo;
    public const string _7000gold = "com.welritec.stickman.ghost.warrior.7000golds";
    public const string _40000gold = "com.welritec.stickman.ghost.warrior.40000golds";
    public const string _90000gold = "com.welritec.stickman.ghost.warrior.90000golds";
    public const string _200000gold = "com.welritec.stickman.ghost.warrior.200000golds";
    public const string _450000gold = "com.welritec.stickman.ghost.warrior.450000golds";
    public const string _fairy = "com.welritec.stickman.ghost.warrior.fairy";

    // Use this for initialization
    void Start()
    {
        // Sets the time scale to 1 so the shop runs at normal speed whatever scale an earlier
        // scene left.
        Time.timeScale = 1;
        id = GameManager.indexVukhi;

        pool = this.gameObject.GetComponent<PathologicalGames.SpawnPool>();
  
        // Subtracting (-0.65, 1.5, 0) places the equipped weapon's stick 0.65 right of and 1.5
        // below DemoTable, parented to it.
        currentDemoStick = pool.Spawn(Sticks[id].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
      
        EquipOneWeapon.transform.localPosition = posWeapon[id];

        // Tutorial step 1: colliders go off on every listed object except the last, content-item4,
        // and the first hand hint shows; the chain continues in OnClickUpgrade,
        // OnclickUpgradeInDialog and OnclickbtnClose.
        if (GameManager.Tutorial == 1)
        {
            for (int i = 0; i < GameobjectName.Length - 1; i++)
            {
                GameObject.Find(GameobjectName[i]).GetComponent<Collider>().enabled = false;

            }
            HandTutorial[0].SetActive(true);

        }
        // Tutorial step 3 needs at least 9000 coins, the buy price in numberUpgradeWeapon[1][0]:
        // all listed colliders go off, index 6 is turned back on and hand 4 shows;
        // onClickWeaponList, OnClickBuy and EquipMentWeapon carry it on.
        if (GameManager.Tutorial == 3 && GameManager.TotalCoin >= 9000)
        {
            for (int i = 0; i < GameobjectName.Length; i++)
            {
                GameObject.Find(GameobjectName[i]).GetComponent<Collider>().enabled = false;

            }
            GameObject.Find(GameobjectName[6]).GetComponent<Collider>().enabled = true;
            HandTutorial[4].SetActive(true);
        }
        // Fills each price label; at level 5 the index is 6, which holds 0, and the max marker
        // replaces the price.
        for (int i = 0; i < texhMeshCoinUpgrade.Length; i++)
        {
            texhMeshCoinUpgrade[i].text = numberUpgradeWeapon[i][GameManager.levelUpgrade[i] + 1].ToString();
            texhMeshCoinUpgrade[i].Commit();
            if (GameManager.levelUpgrade[i] == 5)
            {
                SpriteMax[i].SetActive(true);
                CoinMax[i].SetActive(false);
            }
        }
        // Highlights the equipped weapon's row with its Up object; the other nine show their Down
        // object.
        for (int i = 0; i < 10; i++)
        {
            if (i == id)
            {
                WeaponUp[i].SetActive(true);
                WeaponDown[i].SetActive(false);
            }
            else
            {
                WeaponUp[i].SetActive(false);
                WeaponDown[i].SetActive(true);
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        // Redrawn every frame from GameManager, so coin and health changes made by any handler
        // appear without a separate refresh.
        texhMeshTotalCoin.text = GameManager.TotalCoin.ToString();
        texhMeshHealth.text = GameManager.numberHealth.ToString();
        texhMeshHealthMax.text = GameManager.numberBigHealth.ToString();
        // The equip button appears for an owned weapon, level above -1, that is not the equipped
        // one.
        if (GameManager.levelUpgrade[id] > -1 && id != GameManager.indexVukhi)
        {
            btnQuipWeapon.SetActive(true);
        }
        else
        {
            btnQuipWeapon.SetActive(false);
        }
        // Owned pets are shown and their price coin hidden; nothing here hides them again.
        if (GameManager.Tinker > 0)
        {
            Tinker.SetActive(true);
            CoinTinkerAndCoinDog[1].SetActive(false);

        }
        if (GameManager.Dog > 0)
        {
            Dog.SetActive(true);
            CoinTinkerAndCoinDog[0].SetActive(false);

        }
        // For each owned weapon: unlocks the row, prints damage and level (stored level + 1, so 1
        // to 6), shows max at 5, and plays the upgrade hint when coins reach the next cost.
        // Example: weapon 2 at level 1 with 7000 coins meets numberUpgradeWeapon[2][2] = 7000 and
        // shows the hint.
        for (int i = 0; i < GameManager.levelUpgrade.Length; i++)
        {
            if (GameManager.levelUpgrade[i] >= 0)
            {
                Lockkhoa[i].SetActive(false);
                damageweapon[i].text = damageVukhi[i][GameManager.levelUpgrade[i]];
                damageweapon[i].Commit();
                lvVukhi[i].text = (GameManager.levelUpgrade[i] + 1).ToString();
                lvVukhi[i].Commit();
                if (GameManager.levelUpgrade[i] == 5)
                {
                    SpriteMax[i].SetActive(true);
                    CoinMax[i].SetActive(false);
                    UpgradeAnimation[i].SetActive(false);
                }
                // At level 5 the read index is 6, whose 0 price is always met, so the level check
                // is what keeps the hint off.
                if (GameManager.TotalCoin >= numberUpgradeWeapon[i][GameManager.levelUpgrade[i] + 1] && GameManager.levelUpgrade[i] < 5)
                {
                    UpgradeAnimation[i].SetActive(true);

                }
                else UpgradeAnimation[i].SetActive(false);
            }
            // Weapon 0 has no icon in imgWeapon, so the icons are offset by one.
            if (i > 0 && GameManager.levelUpgrade[i] >= 0)
            {
                imgWeapon[i - 1].SetSprite(SpriteWeapon[i][GameManager.levelUpgrade[i]]);
            }
        }
    }
    public void onClickBack()
    {
		AudioController.Instance.SoundButtonAllGame();
        
        // Loads the map scene 0.4 seconds after the button sound, through Invoke by the method
        // name LoadMap.
        Invoke("LoadMap", 0.4f);

    }
    void LoadMap()
    {
        SceneManager.LoadScene("SelectMap");
    }
    public void onClickWeaponList(tk2dUIItem uiitem)
    {
		AudioController.Instance.SoundButtonAllGame();
        // Skipped while a demo animation plays, so the stick whose animation state carries the
        // Complete handler stays spawned until AnimationComplete runs; the tutorial check below
        // still runs.
        if (!isClickDemo)
        {
            // The clicked item's SelectItem index becomes the selected weapon.
            id = uiitem.gameObject.GetComponent<SelectItem>().index;
            for (int i = 0; i < 10; i++)
            {
                if (i == id)
                {
                    WeaponUp[i].SetActive(true);
                    WeaponDown[i].SetActive(false);
                }
                else
                {
                    WeaponUp[i].SetActive(false);
                    WeaponDown[i].SetActive(true);
                }
            }
            // Update re-evaluates this button every frame and also requires the weapon to be
            // owned.
            if (id != GameManager.indexVukhi)
            {
                btnQuipWeapon.SetActive(true);
            }
            else
            {
                btnQuipWeapon.SetActive(false);
            }
            // Clears the previous demo stick, then spawns the selected one at the same offset as
            // Start; an id outside 0 to 9 matches no case and spawns nothing.
            pool.DespawnAll();
            switch (id)
            {
                case 0:
                    currentDemoStick = pool.Spawn(Sticks[0].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 1:
                    currentDemoStick = pool.Spawn(Sticks[1].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 2:
                    currentDemoStick = pool.Spawn(Sticks[2].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;

                    break;
                case 3:
                    currentDemoStick = pool.Spawn(Sticks[3].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 4:
                    currentDemoStick = pool.Spawn(Sticks[4].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 5:
                    currentDemoStick = pool.Spawn(Sticks[5].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 6:
                    currentDemoStick = pool.Spawn(Sticks[6].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 7:
                    currentDemoStick = pool.Spawn(Sticks[7].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 8:
                    currentDemoStick = pool.Spawn(Sticks[8].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
                case 9:
                    currentDemoStick = pool.Spawn(Sticks[9].transform, DemoTable.transform.position - new Vector3(-.65f, 1.5f, 0), Quaternion.identity, DemoTable.transform).gameObject;
                    break;
            }
            // The buy button shows only for an unowned weapon, level -1.
            if (GameManager.levelUpgrade[id] > -1)
            {
                btnBuyWeapon.SetActive(false);
            }
            else
            {
                btnBuyWeapon.SetActive(true);
            }

        }
        // Moves the tutorial hand only once, counted by tutorialShop, with the same >= 9000 as Start.
        if (GameManager.Tutorial == 3 && GameManager.TotalCoin >= 9000 && tutorialShop == 0)
        {
            tutorialShop++;
            HandTutorial[4].SetActive(false);
            HandTutorial[5].SetActive(true);
        }
    }
    public void EquipMentWeapon()
    {
        // Only an owned weapon can be equipped; the choice is written to GameManager.indexVukhi
        // and the marker moves to its row.
        if (GameManager.levelUpgrade[id] > -1)
        {
            GameManager.indexVukhi = id;
            EquipOneWeapon.transform.localPosition = posWeapon[id];
            btnQuipWeapon.SetActive(false);
        }
        // Tutorial step 4 ends here: the step becomes 5, the last hand hides and every listed
        // collider is enabled again.
        if (GameManager.Tutorial == 4)
        {
            GameManager.Tutorial++;
            HandTutorial[6].SetActive(false);
            for (int i = 0; i < GameobjectName.Length; i++)
            {
                GameObject.Find(GameobjectName[i]).GetComponent<Collider>().enabled = true;

            }
        }
    }
    public void onClickItemList(tk2dUIItem uiitem)
    {
		AudioController.Instance.SoundButtonAllGame();
        // Four items; the chosen one shows its Up state, the rest their Down state.
        indexItem = uiitem.gameObject.GetComponent<SelectItem>().index;
        for (int i = 0; i < 4; i++)
        {
            if(i==indexItem)
            {
                ItemUp[i].SetActive(true);
                ItemDown[i].SetActive(false);
            }
            else
            {
                ItemUp[i].SetActive(false);
                ItemDown[i].SetActive(true);
            }
        }
    }
    public void onClickGoldList(tk2dUIItem uiitem)
    {
		AudioController.Instance.SoundButtonAllGame();
        indexGold = uiitem.gameObject.GetComponent<SelectItem>().index;
        // Five coin packs; indexGold picks the product in OnClickBuyCoin.
        for (int i = 0; i < 5; i++)
        {
            if(i==indexGold)
            {
                GoldUp[i].SetActive(true);
                GoldDown[i].SetActive(false);
            }
            else
            {
                GoldUp[i].SetActive(false);
                GoldDown[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plays a random one of the three animations, idle included, on track 0; the int Random.Range
    /// excludes its upper bound.
    /// </summary>
    private void SetAnimation(bool isLoop)
    {
        skeletonAnimation.state.SetAnimation(0, AnimationName[UnityEngine.Random.Range(0, AnimationName.Length)], isLoop);
    }
    GameObject currentDemoStick;
    SkeletonAnimation skeletonAnimation;
    public void onClickDemoTable()
    {
		AudioController.Instance.SoundButtonAllGame();
        // Needs a spawned stick; the skeleton is fetched on each click because the stick changes
        // when another weapon is selected.
        if (currentDemoStick != null)
        {
            if (!isClickDemo)
            {
                isClickDemo = true;
                skeletonAnimation = currentDemoStick.GetComponent<SkeletonAnimation>();
                // Added per click and removed in AnimationComplete, so one click adds one handler
                // and its completion removes it.
                skeletonAnimation.state.Complete += AnimationComplete;
                // The int Random.Range excludes 3, so this picks index 1 or 2; the loop redraws
                // until it differs from the last skill, so clicks alternate skill1, skill2,
                // skill1.
                string ten = AnimationName[UnityEngine.Random.Range(1, 3)];
                while (currentAnimationName == ten)
                {
                    ten = AnimationName[UnityEngine.Random.Range(1, 3)];
                }
                currentAnimationName = ten;
                skeletonAnimation.state.SetAnimation(0, ten, false);
            }
        }
    }
    /// <summary>
    /// Runs when the one-shot skill ends: unlocks clicks, returns track 0 to looping idle and
    /// unsubscribes.
    /// </summary>
    void AnimationComplete(TrackEntry entry)
    {
        isClickDemo = false;
        skeletonAnimation.state.SetAnimation(0, AnimationName[0], true);
        skeletonAnimation.state.Complete -= AnimationComplete;
    }
    public void OnClickUpgrade()
    {
		AudioController.Instance.SoundButtonAllGame();
        // Opens the upgrade dialog only below level 5, with current and next sprites, the cost at
        // [level + 1] and the levels level + 1 and level + 2. Example: weapon 3 at level 2 shows
        // level 3 to 4 for 19000.
        if (GameManager.levelUpgrade[id] < 5)
        {
            ImageUpgradeNow.SetSprite(SpriteWeapon[id][GameManager.levelUpgrade[id]]);
            ImageUpgradeNext.SetSprite(SpriteWeapon[id][GameManager.levelUpgrade[id] + 1]);

            texhMeshCoinUpgradeInDialog.text = numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1].ToString();
            texhMeshCoinUpgradeInDialog.Commit();
            texhMeshNow.text = (GameManager.levelUpgrade[id] + 1).ToString();
            texhMeshNow.Commit();
            texhMeshNext.text = (GameManager.levelUpgrade[id] + 2).ToString();
            texhMeshNext.Commit();
            // Weapon 0 gets a per-level text, the others a fixed per-weapon text.
            if (id == 0)
            {
                texhMeshDesUpgrade.text = DesUpgrade[GameManager.levelUpgrade[id]];
                texhMeshDesUpgrade.Commit();
            }
            else 
            {
                texhMeshDesUpgrade.text = DesUpgrade1[id - 1];
              
            }
            
            // Moving the dialog to the origin shows it; OnclickbtnClose moves it back to y = 10.
            SystemUpgrade.transform.position= Vector3.zero;
        }
        // Tutorial step 1, first counted click: hand 0 gives way to hand 1.
        if (GameManager.Tutorial == 1 && tutorialShop == 0)
        {
            tutorialShop++;
            HandTutorial[0].SetActive(false);
            HandTutorial[1].SetActive(true);
        }
    }
    public void Restore()
    {
        // Hands restoring earlier purchases to InappController.
        InappController.RestorePurchases();
    }
    public void OnClickBuy()
    {
		AudioController.Instance.SoundButtonAllGame();
		// Charges the buy price at index 0, raises the level by one (from -1 for an unowned
		// weapon), shows the first upgrade cost and saves; with too few coins it opens the coin
		// tab instead. Weapon 0's buy price is 0.
		if (GameManager.TotalCoin >= numberUpgradeWeapon[id][0])
        {
            GameManager.TotalCoin -= numberUpgradeWeapon[id][0];
            GameManager.levelUpgrade[id]++;
            texhMeshCoinUpgrade[id].text = numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1].ToString();
            texhMeshCoinUpgrade[id].Commit();
            btnBuyWeapon.SetActive(false);
            SaveGameController.SaveGame();
        }
        else
        {
            OnclickbtnCoin();
        }
        // Tutorial step 3 moves to 4 after the weapon click set tutorialShop to 1, whether or not
        // the purchase went through.
        if (GameManager.Tutorial == 3 && tutorialShop == 1)
        {
            GameManager.Tutorial++;
            HandTutorial[5].SetActive(false);
            HandTutorial[6].SetActive(true);
        }
    }
    public void OnClickBuyCoin(tk2dUIItem uiitem)
    {
		AudioController.Instance.SoundButtonAllGame();
		// The product is chosen by the last selected coin pack indexGold. If no pack was clicked, it is 0.
		switch (indexGold)
        {
            case 0:
                InappController.Buy("com.mirorex.stickman.ghost.ninja.warrior.7000golds");
                break;
            case 1:
                InappController.Buy("com.mirorex.stickman.ghost.ninja.warrior.40000golds");
                break;
            case 2:
                InappController.Buy("com.mirorex.stickman.ghost.ninja.warrior.90000golds");
                break;
            case 3:
                InappController.Buy("com.mirorex.stickman.ghost.ninja.warrior.200000golds");
                break;
            case 4:
                InappController.Buy("com.mirorex.stickman.ghost.ninja.warrior.450000golds");
                break;
        }
        // Any coin purchase click sets the tutorial to 5, the value EquipMentWeapon sets when it
        // ends step 4.
        GameManager.Tutorial = 5;
    }
    public void OnclickBuyItem(tk2dUIItem uiitem)
    {
        // Fills the item dialog from the three arrays at indexItem; the purchase itself happens in
        // ObclickBuyItemInDialog.
        SystemItem.SetActive(true);
        priceItemInDialog.text = numberPriceItem[indexItem];
        priceItemInDialog.Commit();
        DesItemInDialog.text = DesPriceItem[indexItem];
        DesItemInDialog.Commit();
        ImageBuyItem.SetSprite(imageItem[indexItem]);




        // Item 3 is paid with real money, so the coin icon is hidden for it and shown for the others.
        if (indexItem == 3)
        {
            CoinAnHien.SetActive(false);
        }
        else
        {
            CoinAnHien.SetActive(true);
        }


    }

    /// <summary>
    /// Each tab handler sets indexbtnShop and lets checkbtnShop switch the panels.
    /// </summary>
    public void OnclickbtnShopWeapon()
    {
        indexbtnShop = 0;
        checkbtnShop();
    }
    public void OnclickbtnItem()
    {
        indexbtnShop = 1;
        btnQuipWeapon.SetActive(false);
        checkbtnShop();
    }
    /// <summary>
    /// OnClickBuy, OnclickUpgradeInDialog and the item dialog call this to send a player short of
    /// coins to the coin tab.
    /// </summary>
    public void OnclickbtnCoin()
    {
        indexbtnShop = 2;
        btnQuipWeapon.SetActive(false);
        checkbtnShop();
    }
    public void OnclickbtnClose()
    {
        // Hides both dialogs: the upgrade dialog by moving it to y = 10, the item dialog with
        // SetActive.
        SystemUpgrade.transform.position = new Vector3(0, 10, 0);
        SystemItem.SetActive(false);
        // Tutorial step 1 ends on the third counted click: the step becomes 2, Upgradebtn stops
        // taking clicks and the back button takes them again.
        if (GameManager.Tutorial == 1 && tutorialShop == 2)
        {
            HandTutorial[2].SetActive(false);
            HandTutorial[3].SetActive(true);
            GameManager.Tutorial++;
            GameObject.Find("Upgradebtn").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-back").GetComponent<Collider>().enabled = true;
        }
    }
    public void OnclickUpgradeInDialog()
    {
        // Pays the cost at [level + 1] and raises the level; below 5 the dialog is refilled for
        // the next step, and reaching 5 hides it. Example: weapon 1 at level 0 with 5000 coins
        // pays numberUpgradeWeapon[1][1] = 2000, leaving 3000, and the dialog then shows level 2
        // to 3 for 3000.
        if (GameManager.TotalCoin >= numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1] && GameManager.levelUpgrade[id] < 5)
        {
            GameManager.TotalCoin -= numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1];
            GameManager.levelUpgrade[id]++;
            texhMeshCoinUpgrade[id].text = numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1].ToString();
            texhMeshCoinUpgrade[id].Commit();
       
            if (GameManager.levelUpgrade[id] < 5)
            {
                ImageUpgradeNow.SetSprite(SpriteWeapon[id][GameManager.levelUpgrade[id]]);
                ImageUpgradeNext.SetSprite(SpriteWeapon[id][GameManager.levelUpgrade[id] + 1]);

                texhMeshCoinUpgradeInDialog.text = numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1].ToString();
                texhMeshCoinUpgradeInDialog.Commit();
                texhMeshNow.text = (GameManager.levelUpgrade[id] + 1).ToString();
                texhMeshNow.Commit();
                texhMeshNext.text = (GameManager.levelUpgrade[id] + 2).ToString();
                texhMeshNext.Commit();
                if (id == 0)
                {
                    texhMeshDesUpgrade.text = DesUpgrade[GameManager.levelUpgrade[id]];
                    texhMeshDesUpgrade.Commit();
                }
            }
            else
            { SystemUpgrade.transform.position = new Vector3(0, 10, 0); }

        }
        else if (GameManager.TotalCoin <= numberUpgradeWeapon[id][GameManager.levelUpgrade[id] + 1] && GameManager.levelUpgrade[id] < 5)
        {

            SystemUpgrade.transform.position = new Vector3(0, 10, 0);
            OnclickbtnCoin();
        }
        // Tutorial step 1, second counted click: hand 2 shows, btnUpgrade stops taking clicks and
        // btnClose takes them.
        if (GameManager.Tutorial == 1 && tutorialShop == 1)
        {
            tutorialShop++;
            HandTutorial[1].SetActive(false);
            HandTutorial[2].SetActive(true);
            GameObject.Find("btnUpgrade").GetComponent<Collider>().enabled = false;
            GameObject.Find("btnClose").GetComponent<Collider>().enabled = true;
        }

        // Saves after every press, whether or not an upgrade happened.
        SaveGameController.SaveGame();
    }
    public void ObclickBuyItemInDialog()
    {
        // Buys the item chosen by indexItem; the coin prices here are literals matching
        // numberPriceItem.
        switch (indexItem)
        {
            case 0:
                // Small health costs 1000 coins each, capped at 99; the dialog stays open after a
                // purchase, so each press buys one more, and at 99 a press does nothing.
                if (GameManager.numberHealth < 99 && GameManager.TotalCoin >= 1000)
                {
                    GameManager.TotalCoin -= 1000;
                    GameManager.numberHealth++;
                }
                else if (GameManager.numberHealth < 99 && GameManager.TotalCoin < 1000)
                {
                    OnclickbtnCoin();
                    SystemItem.SetActive(false);
                }

                break;
            case 1:
                // Big health follows the same rule at 5000 coins with a cap of 99.
                if (GameManager.numberBigHealth < 99 && GameManager.TotalCoin >= 5000)
                {
                    GameManager.TotalCoin -= 5000;
                    GameManager.numberBigHealth++;
                }
                else if (GameManager.numberBigHealth < 99 && GameManager.TotalCoin < 5000)
                {
                    SystemItem.SetActive(false);
                    OnclickbtnCoin();
                }
                break;
            case 2:
                // The dog is a one-time buy for 100000 coins that sets GameManager.Dog to 1; if
                // already owned, the press just closes the dialog.
                if (GameManager.Dog == 0 && GameManager.TotalCoin >= 100000)
                {
                    GameManager.TotalCoin -= 100000;
                    GameManager.Dog = 1;
                    SystemItem.SetActive(false);
                }
                else if (GameManager.Dog == 0 && GameManager.TotalCoin < 100000)
                {
                    SystemItem.SetActive(false);
                    OnclickbtnCoin();
                }
                else if (GameManager.Dog == 1)
                {
                    SystemItem.SetActive(false);
                }
                break;
            case 3:
                // The fairy goes through InappController's Buy, and no coins are taken here.
                if (GameManager.Tinker == 0)
                {
                    InappController.Buy("com.mirorex.stickman.ghost.ninja.warrior.fairy");
                    SystemItem.SetActive(false);
                }
                else if (GameManager.Tinker == 1)
                {
                    SystemItem.SetActive(false);
                }
                break;
        }

        // Saves after each press, whatever the branch.
        SaveGameController.SaveGame();
    }
    void checkbtnShop()
    {
        // The chosen tab shows its panel groups and ON button; the other two show their OFF
        // buttons.
        for (int i = 0; i < 3; i++)
        {
            if (i == indexbtnShop)
            {
                systemAllShop[i].SetActive(true);
                btnAllShopON[i].SetActive(true);
                btnAllShopOFF[i].SetActive(false);
                systemtheoShop[i].SetActive(true);

            }
            else
            {
                systemAllShop[i].SetActive(false);
                btnAllShopON[i].SetActive(false);
                btnAllShopOFF[i].SetActive(true);
                systemtheoShop[i].SetActive(false);
            }
        }
    }
    static bool _isInited = false;
}
