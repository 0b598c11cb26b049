/*
 * Tests the dog, coins, projectiles, weapon skins, frog, bone motion and sorting layers. Each test
 * builds objects with the Scene base's Build, places and activates them with At, and steps
 * simulated time with Host.Frame and Host.Run. Enemies are added to GameManager.AllEnemy by hand
 * and given 100000 health, so they survive hits and the damage taken can be read off. Each test
 * sets the GameManager statics it depends on, such as upgrade levels, map or stage, before
 * building the objects that read them.
 */
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class ActorTests : Scene
{
    /// <summary>
    /// Tag and position are set before SetActive hands the object to Host.Activate, so the scripts
    /// started by activation already see them; y defaults to 0 and the tag to Untagged.
    /// </summary>
    static GameObject At(GameObject go, float x, float y = 0, string tag = "Untagged")
    {
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Every call makes a new player tagged Player at the origin and gives it to the dog's
    /// controller. The skeleton asset lists only walk, walk2 and run, and the dog loops.
    /// </summary>
    static SkeletonAnimation Dog(float x)
    {
        var player = At(new GameObject("Player"), 0, 0, "Player");
        var dog = Build("Dog", typeof(SkeletonAnimation), typeof(BoxCollider2D), typeof(DogGetCoinController));
        var skeleton = dog.GetComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset { animations = { { "walk", 1 }, { "walk2", 1 }, { "run", 1 } } };
        skeleton.loop = true;
        dog.GetComponent<DogGetCoinController>().Player = player;
        At(dog, x);
        return skeleton;
    }

    static GoldController Coin(float x) => At(Build("Coin", typeof(GoldController), typeof(BoxCollider2D)), x, 0, "Coin").GetComponent<GoldController>();

    [Fact]
    public void DogFollowsThePlayerAndPatrolsIgnoringFarCoins()
    {
        var far = Coin(12);
        var dog = Dog(-5);
        // With the player at x 0, the dog starting at -5 must reach -4 in half a second, which is
        // 2 units per second. It plays walk2 with FlipX set.
        Host.Frame(0.5f);
        Assert.Equal(-4, dog.transform.position.x, 3);
        Assert.Equal("walk2", dog.AnimationName);
        Assert.True(dog.skeleton.FlipX);
        // After 2.4 more seconds it has switched to walk. The five later checks, 0.75 s apart,
        // keep it within 1.01 of the player, and the coin at x 12 never becomes a magnet.
        Host.Run(2.4f);
        Assert.Equal("walk", dog.AnimationName);
        for (int i = 0; i < 5; i++)
        {
            Host.Run(0.75f);
            Assert.InRange(dog.transform.position.x, -1.01f, 1.01f);
        }
        Assert.False(far.isMagnet);
        Host.Reset();
        // Mirrored case: starting at 5, the dog must be at 4 after half a second, without FlipX.
        dog = Dog(5);
        Host.Frame(0.5f);
        Assert.Equal(4, dog.transform.position.x, 3);
        Assert.False(dog.skeleton.FlipX);
    }

    [Fact]
    public void DogChasesANearCoinThatThenPaysTheStageReward()
    {
        // Each pair is a stage and the coin value expected at it. Stage and coin totals are set
        // before anything is built.
        foreach (var (stage, reward) in new[] { (20, 15), (25, 25), (35, 30), (45, 50), (55, 80) })
        {
            Host.Reset();
            GameManager.stage = stage;
            GameManager.TotalCoin = GameManager.TotalgoldStage = 0;
            Audio();
            var coin = Coin(3);
            // The coin is raised to y 1, so the chasing dog must climb: after half a second it
            // plays run and its y is above 0.
            coin.transform.position = new Vector3(3, 1, 0);
            var dog = Dog(0);
            Host.Run(0.5f);
            Assert.Equal("run", dog.AnimationName);
            Assert.True(dog.transform.position.y > 0);
            // By 1.1 s the coin is a magnet worth the reward and a sound is playing. A second
            // later it is destroyed, and the reward has been added once to TotalCoin and once to
            // TotalgoldStage, both of which started at 0.
            Host.Run(0.6f);
            Assert.True(coin.isMagnet);
            Assert.Equal(reward, coin._value);
            Assert.True(AudioController.Instance.SoundEffect.isPlaying);
            Host.Run(1);
            Assert.True(coin == null);
            Assert.Equal(reward, GameManager.TotalCoin);
            Assert.Equal(reward, GameManager.TotalgoldStage);
        }
    }

    /// <summary>
    /// A projectile of the given type moving right at 3 units per second, with a sprite whose name
    /// the platform test reads.
    /// </summary>
    static Projectile Shot(int type, float x = 0)
    {
        var go = Build("Shot", typeof(Projectile), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(tk2dSprite));
        go.GetComponent<Projectile>().TypeOfBullet = type;
        go.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        return At(go, x).GetComponent<Projectile>();
    }

    /// <summary>
    /// Health of 100000 keeps the enemy alive through every hit here, and registering it in
    /// GameManager.AllEnemy lets the blast test inspect that list.
    /// </summary>
    static EnemyController Enemy(string tag, float x, float y = 0)
    {
        var enemy = Build(tag, typeof(EnemyController), typeof(BoxCollider2D));
        enemy.GetComponent<EnemyController>().health = 100000;
        GameManager.AllEnemy.Add(At(enemy, x, y, tag));
        return enemy.GetComponent<EnemyController>();
    }

    [Fact]
    public void ProjectilesDealTheDamageStartComputes()
    {
        // The expected damage figures 11672 and 23236 hold for this upgrade array.
        GameManager.levelUpgrade = new[] { 3, -1, -1, -1, 0, -1, 0, -1, -1, -1 };
        var enemy = Enemy("Enemy", 0);
        var boss = Enemy("Boss", 10);
        var katana = Shot(1);
        Host.Frame(0.01f);
        Assert.Equal(100000 - 11672, enemy.health);
        // The same katana moved onto the boss leaves it untouched. A type 4 cross fired at the
        // boss takes 23236 and is destroyed at once, while the katana survives its hit and is gone
        // within 1.5 s.
        katana.transform.position = new Vector3(10, 0, 0);
        Host.Frame(0.01f);
        Assert.Equal(100000, boss.health);
        var cross = Shot(4, 10);
        Host.Frame(0.01f);
        Assert.Equal(100000 - 23236, boss.health);
        Assert.True(cross == null);
        Host.Run(1.5f);
        Assert.True(katana == null);

        var player = At(Build("Player", typeof(PlayerController), typeof(BoxCollider2D)), 20, 0, "Player").GetComponent<PlayerController>();
        player.health = 10000;
        // With map 3, one type 7 shot hits the player in normal mode and another in hard mode.
        // Together they must take 2000 health, and the second is destroyed on impact.
        GameManager.map = 3;
        Shot(7, 20);
        Host.Frame(0.01f);
        GameManager.isHard = true;
        var arrow = Shot(7, 20);
        Host.Frame(0.01f);
        Assert.Equal(10000 - 400 - 1600, player.health);
        Assert.True(arrow == null);
    }

    [Fact]
    public void ProjectilesLandingOnAPlatformStickOrBlastNearEnemies()
    {
        GameManager.levelUpgrade = new[] { 3, -1, -1, -1, 0, -1, 0, -1, -1, -1 };
        // A katana landing on this platform must lose its gravity, collider and horizontal speed
        // and change to the sprite checked below.
        At(new GameObject("Platform").AddComponent<BoxCollider2D>().gameObject, 0, 0, "Platform");
        var katana = Shot(1);
        Host.Frame(0.01f);
        var body = katana.GetComponent<Rigidbody2D>();
        Assert.Equal((0f, false, 0f), (body.gravityScale, katana.GetComponent<BoxCollider2D>().enabled, body.velocity.x));
        Assert.Equal("muyeshengfeng01", katana.GetComponent<tk2dSprite>().spriteName);

        // Three enemies of 1000 health sit at y 1, one of 100000 at y 1.5 and one at x -2, y 0.
        // The type 10 blast at the origin must kill the three, take 2 × 23236 from the high one
        // and leave the one at x -2 whole.
        var near = Enemy("Enemy", 0, 1.5f);
        foreach (var x in new[] { -1, 0, 1 }) Enemy("Enemy", x, 1).health = 1000;
        var edge = Enemy("Enemy", -2, 0);
        var blast = Shot(10);
        blast.EffButllet4Cross.SetActive(false);
        Host.Frame(0.01f);
        Assert.True(blast == null);
        Assert.Equal(100000 - 2 * 23236, near.health);
        Assert.Equal(100000, edge.health);
        Assert.Equal(3, GameManager.numberKill);
        // The dead leave AllEnemy only after one more frame, which leaves near and edge in
        // insertion order. The blast's effect clone is gone within 0.8 s.
        Host.Frame(0.01f);
        Assert.Equal(new[] { near.gameObject, edge.gameObject }, GameManager.AllEnemy);
        Assert.NotNull(GameObject.Find("EffButllet4Cross(Clone)"));
        Host.Run(0.8f);
        Assert.Null(GameObject.Find("EffButllet4Cross(Clone)"));
    }

    [Fact]
    public void WeaponSlotsTakeTheRegionOfTheUpgradeLevelOrOfTheMap()
    {
        // Five regions r0 to r4 have widths 10 to 50 and height 20. With the asset scale of 0.5
        // the expected sizes are half of these, so (20, 10) means r3 and (5, 10) means r0.
        var atlas = new AtlasAsset { regions = Enumerable.Range(0, 5).Select(i => new AtlasRegion { name = "r" + i, width = 10 * (i + 1), height = 20 }).ToList() };
        var pairs = new[] { new EquipmentController.SlotRegionPair { slot1 = "weapon", region = atlas.regions.Select(r => r.name).ToArray() } };
        var stick = Build("Stick", typeof(SkeletonAnimation), typeof(EquipmentController));
        stick.GetComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset { scale = 0.5f, slots = new[] { "weapon" } };
        var equipment = stick.GetComponent<EquipmentController>();
        (equipment.atlasAsset, equipment.attachments, equipment.typeOfWeapon) = (atlas, pairs, 2);
        (float, float) Size(GameObject go)
        {
            var a = (RegionAttachment)go.GetComponent<SkeletonAnimation>().skeleton.FindSlot("weapon").Attachment;
            return (a.Width, a.Height);
        }
        // typeOfWeapon is 2, so levelUpgrade[2] picks the region: level 3 gives r3, and -1 gives
        // r0 after the next frame, without reactivating the object.
        GameManager.levelUpgrade[2] = 3;
        stick.SetActive(true);
        Host.Frame(0.01f);
        Assert.Equal((20f, 10f), Size(stick));
        GameManager.levelUpgrade[2] = -1;
        Host.Frame(0.01f);
        Assert.Equal((5f, 10f), Size(stick));

        // Enemies pick by map instead: map 1 gives r0, map 4 gives r3 and map 7 gives r4.
        foreach (var (map, width) in new[] { (1, 5f), (4, 20f), (7, 25f) })
        {
            GameManager.map = map;
            var enemy = Build("Enemy", typeof(SkeletonAnimation), typeof(EquipmentEnemyController));
            enemy.GetComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset { scale = 0.5f, slots = new[] { "weapon" } };
            var skin = enemy.GetComponent<EquipmentEnemyController>();
            skin.atlasAsset = atlas;
            skin.attachments = new[] { new EquipmentEnemyController.SlotRegionPair { slot1 = "weapon", region = pairs[0].region } };
            enemy.SetActive(true);
            Host.Frame(0.01f);
            Assert.Equal((width, 10f), Size(enemy));
        }
    }

    [Fact]
    public void FrogMovesTwentyUnitsIn54SecondsThenStartsAgain()
    {
        // Starting at x 2, the frog must be at 12 after 27 s, halfway along 20 units in 54 s.
        // After 67 s it is 13 s into a new run, at 2 + 20 × 13 / 54, about 6.81.
        var frog = At(Build("Frog", typeof(FrogController)), 2);
        Host.Run(27);
        Assert.Equal(12, frog.transform.position.x, 1);
        Host.Run(40);
        Assert.Equal(2 + 20 * 13 / 54f, frog.transform.position.x, 1);
    }

    [Fact]
    public void EveryBoneFliesUpwardOnItsOwnParabola()
    {
        var bones = Enumerable.Range(0, 40).Select(i => new Vector2(i, -i)).ToArray();
        var go = Build("Bones", typeof(SkeletonAnimation), typeof(RandomBoneMovement));
        go.GetComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset { bones = bones };
        go.SetActive(true);
        Host.Run(0.5f);
        var moved = go.GetComponent<SkeletonAnimation>().skeleton.bones;
        for (int i = 0; i < bones.Length; i++)
        {
            // The vertical change has 0.875 (3.5 × 0.25) added before the checks. That sum may not
            // be negative, and the length of the displacement must lie between 0.05 and 0.1, with
            // a small tolerance.
            float dx = bones[i].x - moved.Items[i].x, up = moved.Items[i].y - bones[i].y + 3.5f * 0.25f;
            Assert.True(up >= -1e-4f, "bone " + i + " launched downward");
            Assert.InRange((float)System.Math.Sqrt(dx * dx + up * up), 0.05f - 1e-3f, 0.1f + 1e-3f);
        }
    }

    [Fact]
    public void SortingLayerGoesToEachRendererPresent()
    {
        // Line, trail and particle renderers must all get layer Effects and order 5. Bare carries
        // no renderer, and the frame must still pass without an exception.
        var go = Build("Effect", typeof(LineRenderer), typeof(TrailRenderer), typeof(ParticleRenderer), typeof(SortLayerInGame));
        var sort = go.GetComponent<SortLayerInGame>();
        (sort._name, sort.index) = ("Effects", 5);
        go.SetActive(true);
        var bare = Build("Bare", typeof(SortLayerInGame));
        bare.SetActive(true);
        Host.Frame(0.01f);
        foreach (var r in new Renderer[] { go.GetComponent<LineRenderer>(), go.GetComponent<TrailRenderer>(), go.GetComponent<ParticleRenderer>() })
            Assert.Equal(("Effects", 5), (r.sortingLayerName, r.sortingOrder));
    }
}
