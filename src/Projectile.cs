/*
 * Deals and takes damage for a short-lived 2D shot whose behaviour depends entirely on the integer
 * TypeOfBullet. Start schedules self-destruction after 1.5 seconds and reads GameManager's static
 * difficulty, map, player level and levelUpgrade slots to precompute the damage each type needs.
 * OnTriggerEnter2D then dispatches on the collider's tag and the type, calling Hit_Player on an
 * EnemyController or Hit_Enemy on a PlayerController. Two platform-hitting types call KillEnemy to
 * damage every listed enemy nearby. Apart from type 0, damage is fixed in Start, so GameManager
 * values must be set before the shot is spawned.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    /// <summary>
    /// Base damage used only by type 0; the percentage bonus from tangdamePlayer is added at hit
    /// time rather than in Start.
    /// </summary>
    public int damageBullet;
    /// <summary>
    /// Damage a type 7 shot deals to the player; it stays 0 when GameManager.map is outside 1 to 6,
    /// because neither switch in Start has a default case.
    /// </summary>
    int dameArrow;
    public int TypeOfBullet;
    float distance;
    int dameMaxCross;
    int dameCrossFire;
    int dameKatana;
    int dameMaxKatana;
    int dameCloud;
    int dameMaxCloud;
    int damePike;
    int dameMaxPike;
    int dameZed;
    int dameMaxZed;
    int dameBullet1Boss;
    int dameBullet2Boss;

    public GameObject EffButllet4Cross;
    /// <summary>
    /// Flat damage added to every player weapon and indexed by levelPlayer - 1, so levelPlayer must
    /// be between 1 and 90, the number of entries here.
    /// </summary>
    int[] damageNormal = new int[]{25,50,75,100,125,150,175,200,225,250,275,300,325,350,375,400,425,450,475,600
        ,630, 680, 710, 770, 850, 930 , 960 , 990, 1020 , 1050 ,
        1100 , 1150 ,1200, 1300 ,1400 ,1500 ,1600 ,1700 , 1800 , 1900 , 2000 , 2100 , 2200 , 2300 , 2400 , 2500 , 2600,
        2700 , 2800 , 2900 ,3000,3400,  3500, 3600, 3700, 3800, 4000, 4200, 4400, 4700, 5000,5500, 6000, 6500, 7000, 7500,
        8000, 8500, 9000, 9500, 10500, 11000, 11300, 11500, 11800, 12200, 12600, 13100, 13600,14100, 14600, 15200, 15800, 16200,
        16400, 16800, 17000, 17800, 18600, 20000
    };

    /// <summary>
    /// Each of the five weapon tables below has six entries, so the levelUpgrade slot that indexes
    /// one must hold 0 to 5.
    /// </summary>
    int[] dameCross = new int[]{16000 , 20000, 25000, 32000 , 40000 ,50000 };
    int[] dameBulletKatana = new int[]{4000,5000, 6500, 8000, 10000, 12000};
    int[] dameBulletCloud = new int[]{7500,9000 ,12500 ,14000 ,17000 ,20000};
    int[] dameBulletPike = new int[]{24000,32000, 42000, 52000, 62000, 75000};
    int[] dameBulletZed = new int[]{45000 ,60000 ,75000, 95000, 115000, 140000 };
    /// <summary>
    /// Percentage added on top of weapon damage, indexed by levelUpgrade[0]; for example, a slot
    /// value of 2 adds 25%.
    /// </summary>
    int[] tangdamePlayer = new int[] { 0,10,25,45,70,100};

	void Start () {
        // Every shot expires after 1.5 seconds even if it never hits anything. Shots that do not
        // destroy themselves on contact keep triggering until then.
        Destroy(gameObject, 1.5f);

        // Damage from enemy shots: arrow damage rises with the map, and hard mode doubles both
        // boss values (30000 and 50000 become 60000 and 100000).
        if (GameManager.isHard == false)
        {
            switch (GameManager.map)
            {
                case 1:
                    dameArrow = 100;
                    break;
                case 2:
                    dameArrow = 200;
                    break;
                case 3:
                    dameArrow = 400;
                    break;
                case 4:
                    dameArrow = 800;
                    break;
                case 5:
                    dameArrow = 1000;
                    break;
                case 6:
                    dameArrow = 2000;
                    break;
                
            }
            dameBullet1Boss = 30000;
            dameBullet2Boss = 50000;

        }
        else
        {
            switch (GameManager.map)
            {
                case 1:
                    dameArrow = 800;
                    break;
                case 2:
                    dameArrow = 1200;
                    break;
                case 3:
                    dameArrow = 1600;
                    break;
                case 4:
                    dameArrow = 2500;
                    break;
                case 5:
                    dameArrow = 3500;
                    break;
                case 6:
                    dameArrow = 5000;
                    break;
            }
            dameBullet1Boss = 60000;
            dameBullet2Boss = 100000;
        }

        // Each range below picks a weapon table and a levelUpgrade slot: type 1 uses slot 4, types
        // 2-3 slot 5, types 4-6 and 10-14 slot 6, type 15 slot 7, and types 16-17 slot 9. Types 0
        // and 7-9 compute nothing here.
        if(TypeOfBullet == 1)
        {
            dameKatana = dameBulletKatana[GameManager.levelUpgrade[4]] + damageNormal[GameManager.levelPlayer - 1] ;
            // Integer arithmetic truncates the bonus. With levelUpgrade[4] = 0, levelPlayer = 1
            // and levelUpgrade[0] = 2, dameKatana = 4000 + 25 = 4025 and dameMaxKatana = 4025 +
            // 100625 / 100 = 4025 + 1006 = 5031.
            dameMaxKatana = dameKatana  + dameKatana * tangdamePlayer[GameManager.levelUpgrade[0]] /100 ;
        } 
        if(TypeOfBullet > 1  && TypeOfBullet < 4)
        {
            dameCloud = dameBulletCloud[GameManager.levelUpgrade[5]] + damageNormal[GameManager.levelPlayer - 1] ;
            dameMaxCloud = dameCloud  + dameCloud * tangdamePlayer[GameManager.levelUpgrade[0]] /100 ;

        } 
        // && binds tighter than ||, so this reads as types 4 to 6 or types 10 to 14. Types 10 and
        // 11 need dameMaxCross for KillEnemy.
        if(TypeOfBullet >= 4 && TypeOfBullet <= 6 || TypeOfBullet > 9 && TypeOfBullet < 15)
        {
             dameCrossFire = dameCross[GameManager.levelUpgrade[6]] + damageNormal[GameManager.levelPlayer - 1] ;
            dameMaxCross = dameCrossFire  + dameCrossFire * tangdamePlayer[GameManager.levelUpgrade[0]] /100 ;
        }
         if(TypeOfBullet == 15)
        {
            damePike = dameBulletPike[GameManager.levelUpgrade[7]] + damageNormal[GameManager.levelPlayer - 1] ;
            dameMaxPike = damePike  + damePike * tangdamePlayer[GameManager.levelUpgrade[0]] /100 ;
        }
        if(TypeOfBullet > 15 && TypeOfBullet < 18)
        {
            dameZed = dameBulletZed[GameManager.levelUpgrade[9]] + damageNormal[GameManager.levelPlayer - 1] ;
            dameMaxZed = dameZed + dameZed * tangdamePlayer[GameManager.levelUpgrade[0]] /100 ;
        }
	}
	
    void OnTriggerEnter2D(Collider2D target)
    {
        // The tag decides who is hit: Enemy and Boss take player shots, Platform stops or
        // detonates some types, and Player takes types 7 to 9. A type with no case in a branch
        // passes through without effect.
        if (target.gameObject.tag == "Enemy") {
            switch (TypeOfBullet) {
                case 0:

                    // For example, damageBullet 100 with levelUpgrade[0] = 5 sends 100 + 100 * 100
                    // / 100 = 200.
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (damageBullet + damageBullet * tangdamePlayer[GameManager.levelUpgrade[0]] /100,true,2);
                    Debug.Log(damageBullet + damageBullet * tangdamePlayer[GameManager.levelUpgrade[0]] /100);
                    break;

                case 1:
                    // Type 1 sends double its precomputed value, so the 5031 from the Start
                    // example arrives as 10062.
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxKatana *2,true,2);
                    break;
                case 2:
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCloud,true,2);

                    break;
                case 3:
                    // Type 3 deals one and a half times the cloud damage, and integer division
                    // rounds down: a dameMaxCloud of 5031 gives 15093 / 2 = 7546.
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCloud*3/2,true,2);
                    break;

                case 4:
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCross,false,1);
                    // Type 4 is the only player shot removed on its first enemy hit. The others
                    // pierce and can hit each enemy they enter until the timer ends.
                    Destroy (gameObject);
                    break;
                case 5:
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCross*2,true,2);
                    break;
                case 6:
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCross,true,0);
                    break;
                case 15:

                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxPike ,true,2);
                    break;

                case 16:
                     target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxZed, true,0);
                    break;
                case 17:
                    target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxZed *2, true,2);
                    break;
            }
        }
        else if (target.gameObject.tag == "Boss") {
            // Bosses react only to types 4, 5, 6, 15, 16 and 17, and every boss hit passes 0 as
            // the last argument. Katana, cloud and type 0 shots pass through a boss.
            if (TypeOfBullet == 4) {
                target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCross,false,0);
                Destroy (gameObject);
            } else if (TypeOfBullet == 5) {
                target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCross*2,true,0);
            } else if (TypeOfBullet == 6) {
                target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxCross,true,0);
            } else if (TypeOfBullet == 15) {
                target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxPike,true,0);
            } else if (TypeOfBullet == 16) {
                target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxZed,true,0);
            }else if (TypeOfBullet == 17) {
                target.gameObject.GetComponent<EnemyController> ().Hit_Player (dameMaxZed*2 ,true,0);
            }
        }
        else if (target.gameObject.tag == "Platform") {
            switch (TypeOfBullet) {

                case 1:

                    // Type 1 sticks where it lands: gravity and velocity are zeroed, the collider
                    // is disabled so no further triggers fire, and the sprite is swapped. It stays
                    // there until the timer destroys it.
                    GetComponent<Rigidbody2D>().gravityScale= 0;
                    GetComponent<BoxCollider2D>().enabled= false;
                    GetComponent<Rigidbody2D>().velocity= Vector2.zero; 
                    GetComponent<tk2dSprite>().SetSprite("muyeshengfeng01");
                    break;
                case 10:
                    // Types 10 and 11 detonate on a platform. The effect object is removed after
                    // 0.8 seconds, KillEnemy deals the area damage, and then the shot is removed.
                    GameObject effCrossFire = (GameObject)Instantiate(EffButllet4Cross, transform.position, Quaternion.identity);
                    Destroy(effCrossFire , 0.8f);
                    KillEnemy();
                    Destroy (gameObject);
                    break;
                case 11:
                    GameObject effCrossFire1 = (GameObject)Instantiate(EffButllet4Cross, transform.position, Quaternion.identity);
                    Destroy(effCrossFire1 , 0.8f);
                    KillEnemy();
                    Destroy(gameObject);
                    break;
           }

      }
        else if (target.gameObject.tag == "Player") {
            switch(TypeOfBullet)
            {
                case 7:
                    target.gameObject.GetComponent<PlayerController>().Hit_Enemy(dameArrow);
                    Destroy(gameObject);
                    break;
                case 8:
                    target.gameObject.GetComponent<PlayerController>().Hit_Enemy(dameBullet1Boss);
                    Destroy(gameObject);
                    break;
                case 9:
                    // Unlike types 7 and 8, type 9 is not destroyed on contact, so it persists
                    // until its timer runs out.
                    target.gameObject.GetComponent<PlayerController>().Hit_Enemy(dameBullet2Boss);
                    break;
                
            }
         }
    }

    /// <summary>
    /// Hits every entry in GameManager.AllEnemy that is less than 2 world units from this shot with
    /// twice dameMaxCross, and each entry must carry an EnemyController. Vector3.Distance is used,
    /// so a difference in z also counts toward the distance.
    /// </summary>
    void KillEnemy()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count;i++)
        {
            distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
           
            if (distance < 2)
            {
               GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(dameMaxCross*2, true, 2);
            }
        }
    }

}
