/*
 * Tests of the shop screen: Open builds the controller as a loaded scene would and runs one frame,
 * and Click calls a handler by name with a fresh button carrying an index. Results are read from
 * GameManager's statics, from ES2 saves and from which objects are active. GameManager values the
 * shop reads at start must be set before Open, and Click needs the shop that Open stores.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : Scene
{
    /// <summary>
    /// Button names whose colliders Colliders reports, in this order, so Colliders[0] is btn-back.
    /// </summary>
    static readonly string[] Listed = { "btn-back", "upweapon", "downitem", "downgold", "scroll", "content-item1", "content-item2", "content-item3", "addcoin", "btnClose", "content-item4" };
    ShopController shop;

    void Open()
    {
        Audio();
        foreach (var n in Listed.Concat(new[] { "Upgradebtn", "btnUpgrade" })) new GameObject(n).AddComponent<Collider>();
        // SpawnPool is added before ShopController, so it is already on the object when the
        // controller wakes.
        var go = Build("Shop", typeof(PathologicalGames.SpawnPool), typeof(ShopController));
        shop = go.GetComponent<ShopController>();
        var data = new SkeletonDataAsset { animations = { { "idle", 1 }, { "skill1", 1 }, { "skill2", 1 } } };
        // The Sticks were made by Fill; each is hidden and given a SkeletonAnimation that knows
        // idle, skill1 and skill2.
        foreach (var stick in shop.Sticks)
        {
            stick.SetActive(false);
            stick.AddComponent<SkeletonAnimation>().skeletonDataAsset = data;
        }
        foreach (var o in shop.HandTutorial.Concat(new[] { shop.Dog, shop.Tinker, shop.SystemItem })) o.SetActive(false);
        // Tests treat y 10 as the upgrade dialog hidden and the origin as shown.
        shop.SystemUpgrade.transform.position = new Vector3(0, 10, 0);
        go.SetActive(true);
        Host.Frame(0.01f);
    }

    void Click(string handler, int index = 0)
    {
        var button = new GameObject("button");
        button.AddComponent<SelectItem>().index = index;
        // SendMessage calls the named method on the shop object's components with the tk2dUIItem
        // as argument; the SelectItem beside it holds the index.
        shop.gameObject.SendMessage(handler, button.AddComponent<tk2dUIItem>());
    }

    /// <summary>
    /// Assert.Single fails unless exactly one DemoTable child is active, then returns it.
    /// </summary>
    Transform Preview => Assert.Single(shop.DemoTable.transform.children, c => c.gameObject.activeSelf);

    static bool[] On(GameObject[] objects, int n) => objects.Take(n).Select(o => o.activeSelf).ToArray();

    static bool[] Colliders => Listed.Select(n => GameObject.Find(n).GetComponent<Collider>().enabled).ToArray();

    [Fact]
    public void WeaponListPreviewsEquipsAndShowsOwnedWeapons()
    {
        // Level 2 on weapon 3 before Open marks it owned, so it shows Equip; weapon 5 has none and
        // shows Buy.
        GameManager.levelUpgrade[3] = 2;
        GameManager.TotalCoin = 100000;
        Open();
        Assert.Equal("Sticks0(Clone)", Preview.gameObject.name);
        Click("onClickWeaponList", 3);
        var three = Preview;
        Assert.Equal("Sticks3(Clone)", three.gameObject.name);
        Assert.Equal((false, true), (shop.btnBuyWeapon.activeSelf, shop.btnQuipWeapon.activeSelf));
        Click("onClickWeaponList", 5);
        Assert.Equal("Sticks5(Clone)", Preview.gameObject.name);
        Assert.True(shop.btnBuyWeapon.activeSelf);
        // Equipping while an unowned weapon is previewed leaves indexVukhi at 0.
        Click("EquipMentWeapon");
        Assert.Equal(0, GameManager.indexVukhi);
        Click("onClickWeaponList", 3);
        // Coming back to weapon 3 shows the same preview object, not a new clone.
        Assert.Same(three, Preview);
        Click("EquipMentWeapon");
        Assert.Equal(3, GameManager.indexVukhi);
        Assert.Equal(new Vector3(0.4f, -4.22f, 0), shop.EquipOneWeapon.transform.localPosition);
        // These changes come after Open, so the asserts show the shop refreshing on the next
        // frame: stored level 2 reads as 3 with damage 2500, and level 5 shows SpriteMax[4] again.
        shop.SpriteMax[4].SetActive(false);
        GameManager.levelUpgrade[4] = 5;
        GameManager.Dog = GameManager.Tinker = 1;
        Host.Frame(0.01f);
        Assert.Equal((false, true, "2500", "3", true), (shop.Lockkhoa[3].activeSelf, shop.Lockkhoa[5].activeSelf, shop.damageweapon[3].text, shop.lvVukhi[3].text, shop.UpgradeAnimation[3].activeSelf));
        Assert.Equal((true, false), (shop.SpriteMax[4].activeSelf, shop.UpgradeAnimation[4].activeSelf));
        Assert.Equal(new[] { true, true, false, false }, new[] { shop.Dog, shop.Tinker }.Concat(shop.CoinTinkerAndCoinDog.Take(2)).Select(o => o.activeSelf));
    }

    [Fact]
    public void PreviewPlaysAnotherSkillEachTimeThenIdles()
    {
        Open();
        var stick = Preview.GetComponent<SkeletonAnimation>();
        Click("onClickDemoTable");
        var skill = stick.state.GetCurrent(0);
        Assert.Contains(skill.animation.name, new[] { "skill1", "skill2" });
        Click("onClickDemoTable");
        Click("onClickWeaponList", 3);
        // A second tap and a weapon change while the skill plays keep the same track entry and the
        // same preview stick.
        Assert.Same(skill, stick.state.GetCurrent(0));
        Assert.Same(stick.transform, Preview);
        // After 1.1 s the stick loops idle again, and the next tap picks the other skill.
        Host.Run(1.1f);
        Assert.Equal(("idle", true), (stick.AnimationName, stick.state.GetCurrent(0).loop));
        Click("onClickDemoTable");
        Assert.NotEqual(skill.animation.name, stick.AnimationName);
    }

    [Fact]
    public void BuyingAWeaponCostsItsPriceOrOpensTheCoinTab()
    {
        GameManager.TotalCoin = 10000;
        Open();
        Click("onClickWeaponList", 1);
        Click("OnClickBuy");
        // Weapon 1 costs 9000: 10000 falls to 1000, level 0 marks it owned, the upgrade price
        // reads 2000, and the total is saved through ES2.
        Assert.Equal((1000, 0, "2000", 1000), (GameManager.TotalCoin, GameManager.levelUpgrade[1], shop.texhMeshCoinUpgrade[1].text, ES2.Load<int>("TotalCoin")));
        GameManager.TotalCoin = 5000;
        Click("onClickWeaponList", 2);
        Click("OnClickBuy");
        // Weapon 2 costs more than 5000: coins stay, level stays -1 and the coin tab opens.
        Assert.Equal((5000, -1, true), (GameManager.TotalCoin, GameManager.levelUpgrade[2], shop.systemAllShop[2].activeSelf));
    }

    [Fact]
    public void UpgradeDialogShowsTheNextLevelAndConfirmingPaysForIt()
    {
        GameManager.TotalCoin = 6000;
        Open();
        Click("OnClickUpgrade");
        Assert.Equal(Vector3.zero, shop.SystemUpgrade.transform.position);
        Assert.Equal(new[] { "1", "2", "5000", "INCREASE 10% DAMAGE OF PLAYER" }, new[] { shop.texhMeshNow, shop.texhMeshNext, shop.texhMeshCoinUpgradeInDialog, shop.texhMeshDesUpgrade }.Select(t => t.text));
        Click("OnclickUpgradeInDialog");
        // 6000 − 5000 leaves 1000; level 0 becomes 1 and the next step costs 12000.
        Assert.Equal((1000, 1, "12000", 1000), (GameManager.TotalCoin, GameManager.levelUpgrade[0], shop.texhMeshCoinUpgrade[0].text, ES2.Load<int>("TotalCoin")));
        Click("OnclickUpgradeInDialog");
        // With 1000 left the 12000 step fails: the dialog returns to y 10 and the coin tab opens.
        Assert.Equal((10f, true), (shop.SystemUpgrade.transform.position.y, shop.systemAllShop[2].activeSelf));
        (GameManager.levelUpgrade[0], GameManager.TotalCoin) = (4, 200000);
        Click("OnClickUpgrade");
        Click("OnclickUpgradeInDialog");
        Assert.Equal((5, 10f), (GameManager.levelUpgrade[0], shop.SystemUpgrade.transform.position.y));
        shop.SystemUpgrade.transform.position = Vector3.zero;
        shop.SystemItem.SetActive(true);
        Click("OnclickbtnClose");
        Assert.Equal((10f, false), (shop.SystemUpgrade.transform.position.y, shop.SystemItem.activeSelf));
    }

    void BuyItem(int item)
    {
        Click("onClickItemList", item);
        Click("OnclickBuyItem");
        Click("ObclickBuyItemInDialog");
    }

    [Fact]
    public void ItemsCostCoinsUpToTheirLimitAndTheFairyGoesToTheStore()
    {
        GameManager.TotalCoin = 6000;
        Open();
        BuyItem(0);
        Assert.Equal(("1000", "INCREASE 4000 HEALTH", "items_blood a"), (shop.priceItemInDialog.text, shop.DesItemInDialog.text, shop.ImageBuyItem.spriteName));
        Assert.Equal((true, false), (shop.ItemUp[0].activeSelf, shop.ItemDown[0].activeSelf));
        Assert.Equal((1, 5000), (GameManager.numberHealth, GameManager.TotalCoin));
        // With numberHealth at 99, item 0 is refused without charge, so the 5000 left all goes on
        // item 1.
        GameManager.numberHealth = 99;
        BuyItem(0);
        BuyItem(1);
        Assert.Equal((99, 1, 0), (GameManager.numberHealth, GameManager.numberBigHealth, GameManager.TotalCoin));
        BuyItem(1);
        // With no coins left, the second item 1 is refused, the dialog closes and the coin tab
        // opens.
        Assert.Equal((1, false, true), (GameManager.numberBigHealth, shop.SystemItem.activeSelf, shop.systemAllShop[2].activeSelf));
        GameManager.TotalCoin = 250000;
        BuyItem(2);
        BuyItem(2);
        // Item 2 sets Dog for 100000, and the second buy charges nothing.
        Assert.Equal((1, 150000), (GameManager.Dog, GameManager.TotalCoin));
        BuyItem(3);
        // Item 3 is not paid in coins: it asks InappController for an id ending in fairy and
        // leaves Tinker and coins unchanged.
        Assert.EndsWith("fairy", InappController.asked);
        Assert.Equal((0, 150000, false, false), (GameManager.Tinker, GameManager.TotalCoin, shop.SystemItem.activeSelf, shop.CoinAnHien.activeSelf));
    }

    [Fact]
    public void CoinPacksAreAskedOfTheStoreWhichAnswersUnpaid()
    {
        GameManager.TotalCoin = 100;
        Open();
        Click("onClickGoldList", 3);
        // Only the selected pack, index 3, shows its Up state; the rest show Down.
        Assert.Equal(new[] { false, false, false, true, false }, On(shop.GoldUp, 5));
        Assert.Equal(new[] { true, true, true, false, true }, On(shop.GoldDown, 5));
        Click("OnClickBuyCoin");
        Click("Restore");
        Assert.EndsWith(".200000golds", InappController.asked);
        // After the store request coins stay at 100, Tutorial reads 5 and Tinker 0.
        Assert.Equal((100, 5, 0), (GameManager.TotalCoin, GameManager.Tutorial, GameManager.Tinker));
    }

    [Fact]
    public void ExactlyOneTabShows()
    {
        Open();
        // Each handler must show its tab and light its ON button, with the other two tabs the
        // reverse.
        foreach (var (handler, tab) in new[] { ("OnclickbtnItem", 1), ("OnclickbtnCoin", 2), ("OnclickbtnShopWeapon", 0) })
        {
            Click(handler);
            var shown = Enumerable.Range(0, 3).Select(i => i == tab).ToArray();
            Assert.Equal(shown, On(shop.systemAllShop, 3));
            Assert.Equal(shown, On(shop.btnAllShopON, 3));
            Assert.Equal(shown.Select(s => !s), On(shop.btnAllShopOFF, 3));
        }
    }

    [Fact]
    public void BackLoadsTheMapAfterTheButtonSound()
    {
        Open();
        Click("onClickBack");
        // The map loads with a delay: the scene is still GamePlay at 0.35 s and is SelectMap by
        // 0.45 s.
        Host.Run(0.35f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialLeadsThroughUpgradingThenBuyingAndEquipping()
    {
        GameManager.Tutorial = 1;
        GameManager.TotalCoin = 6000;
        Open();
        // At Tutorial 1 only content-item4 among Listed keeps its collider enabled.
        Assert.Equal(Listed.Select(n => n == "content-item4"), Colliders);
        Assert.True(shop.HandTutorial[0].activeSelf);
        Click("OnClickUpgrade");
        Assert.Equal(new[] { false, true }, On(shop.HandTutorial, 2));
        Click("OnclickUpgradeInDialog");
        Assert.Equal((true, false, true), (shop.HandTutorial[2].activeSelf, GameObject.Find("btnUpgrade").GetComponent<Collider>().enabled, GameObject.Find("btnClose").GetComponent<Collider>().enabled));
        Click("OnclickbtnClose");
        // Closing moves Tutorial to 2, disables Upgradebtn and re-enables btn-back.
        Assert.Equal((true, 2, false, true), (shop.HandTutorial[3].activeSelf, GameManager.Tutorial, GameObject.Find("Upgradebtn").GetComponent<Collider>().enabled, Colliders[0]));

        // Host is reset without resetting GameManager or ES2.folder, so the second Open sees the
        // first half's values apart from the two set next.
        Host.Reset();
        (GameManager.Tutorial, GameManager.TotalCoin) = (3, 9000);
        Open();
        // At Tutorial 3 only content-item2 is enabled; buying weapon 1 moves Tutorial to 4, and
        // equipping it moves it to 5 and re-enables every Listed collider.
        Assert.Equal(Listed.Select(n => n == "content-item2"), Colliders);
        Assert.True(shop.HandTutorial[4].activeSelf);
        Click("onClickWeaponList", 1);
        Assert.True(shop.HandTutorial[5].activeSelf);
        Click("OnClickBuy");
        Assert.Equal((4, true), (GameManager.Tutorial, shop.HandTutorial[6].activeSelf));
        Click("EquipMentWeapon");
        Assert.Equal(5, GameManager.Tutorial);
        Assert.DoesNotContain(false, Colliders);
    }
}
