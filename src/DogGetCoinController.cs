/*
 * Makes a companion trail the player along x, and run to a coin-tagged object within 10 x-units
 * instead. Start fixes the coin value from GameManager.stage. Update then walks toward the player,
 * or within 1 unit starts a DOTween patrol that FlipMove keeps re-arming. A set _target overrides
 * both and kills the patrol. Touching a coin's trigger passes the value on to its GoldController.
 */
using UnityEngine;
using DG.Tweening;
public class DogGetCoinController : MonoBehaviour
{
    public GameObject Player;
    private float distance;
    private float distanceCoin;
    private bool isGetCoin;
    private GameObject _target;
    private GameObject[] Coin;
    private int increaseCoin;
    // Use this for initialization
    void Start()
    {
        Coin = GameObject.FindGameObjectsWithTag("Coin");
 
        // Brackets include their upper bound: stage 20 gives 15, stage 21 gives 25, stage 50 gives
        // 50 and anything above 50 gives 80.
        if(GameManager.stage <= 20)
        {
            increaseCoin = 15;
        }
        else if(GameManager.stage > 20 && GameManager.stage <= 30)
        {
            increaseCoin = 25;
        }
        else if(GameManager.stage > 30 && GameManager.stage <= 40)
        {
            increaseCoin = 30;
        }
        else if(GameManager.stage > 40 && GameManager.stage <= 50)
        {
            increaseCoin = 50;
        }
        else
        {
            increaseCoin = 80;
        }



    }

    // Update is called once per frame
    void Update()
    {
        // The follow logic runs only if the previous frame's target check left isGetCoin false.
        if (!isGetCoin)
        {


            distance = Mathf.Abs(transform.position.x - Player.transform.position.x);

            if (distance > 1)
            {
                // The patrol tween is killed and isMove cleared so Translate does not fight it and
                // a fresh patrol starts once back within 1 unit.
                _tweenMove.Kill();
                isMove = false;

                if (transform.position.x < Player.transform.position.x)
                {
                    transform.Translate(Vector2.right * 2 * Time.deltaTime);
                    GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = true;
                    GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "walk2";
                }
                else
                {
                    transform.Translate(-Vector2.right * 2 * Time.deltaTime);
                    GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = false;
                    GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "walk2";
                }
            }
            else
            {
                GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "walk";

                // isMove stops a new tween being made every frame; once started, FlipMove re-arms
                // it on each completion.
                if (!isMove)
                {
                    if (transform.position.x < Player.transform.position.x)
                    {
                        // Example: dog at 2.5 and player at 3 gives a 1.5-second leg to x 4, then
                        // FlipMove heads to x 2, so the dog swings 1 unit past either side.
                        _tweenMove = transform.DOMoveX(Player.transform.position.x + 1, 1.5f).SetEase(Ease.Linear).OnComplete(FlipMove);
                        GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = true;
                    }

                    else
                    {
                        _tweenMove = transform.DOMoveX(Player.transform.position.x - 1, 1.5f).SetEase(Ease.Linear).OnComplete(FlipMove);
                        GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = false;
                    }
                    
                    isMove = true;
                }
                

            }
        }


        // Unity compares a destroyed coin equal to null, which sends the dog back to scanning.
        if (_target == null)
        {
            FindTarget();
            // A newly found target is chased only from the next frame, when the else branch sets
            // isGetCoin.
            isGetCoin = false;
          


        }

        else if (_target != null)
        {
            distanceCoin = Mathf.Abs(transform.position.x - _target.transform.position.x);
            isGetCoin = true;
            _tweenMove.Kill();

            isMove = false;


        }

        if (isGetCoin)
        {



            if (transform.position.x < _target.transform.position.x)
            {


                GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = true;
                
            }

            else
            {
                GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = false;
               
            }

            // MoveTowards closes both x and y at 2 units per second without overshooting.
            transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, 2 * Time.deltaTime);
            GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "run";

        }

    }

    Tweener _tweenMove;
    void FlipMove()
    {
        if (transform.position.x < Player.transform.position.x)
        {
            _tweenMove = transform.DOMoveX(Player.transform.position.x + 1, 1.5f).SetEase(Ease.Linear).OnComplete(FlipMove);
            GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = true;
        }

        else
        {
            _tweenMove = transform.DOMoveX(Player.transform.position.x - 1, 1.5f).SetEase(Ease.Linear).OnComplete(FlipMove);
            GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FlipX = false;
        }
  
        isMove = true;
    }


    void FindTarget()
    {
        Coin = GameObject.FindGameObjectsWithTag("Coin");

        for (int i = 0; i < Coin.Length; i++)
        {



            // Only x distance counts, and each later match overwrites _target, so the last coin
            // within 10 units in array order wins, not the nearest.
            distanceCoin = Mathf.Abs(transform.position.x - Coin[i].transform.position.x);


            if (distanceCoin < 10.0f)
            {
                _target = Coin[i];

            }

        }
    }

    bool isMove;
    void OnTriggerEnter2D(Collider2D target)
    {
        if(target.gameObject.tag == "Coin")
        {
            AudioController.Instance.SoundPlayerEatItem();
            target.gameObject.GetComponent<GoldController>().isMagnet = true;
            target.gameObject.GetComponent<GoldController>()._value = increaseCoin;
        }
    }
}
