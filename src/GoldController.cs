using UnityEngine;

/// <summary>
/// A coin. Once it is a magnet it flies to the player and pays its value on arrival.
/// </summary>
public class GoldController : MonoBehaviour {

    public bool isMagnet;
    public int _value;
    public float speed = 10;

    void Update()
    {
        if (isMagnet)
        {
            Transform player = GameObject.FindGameObjectWithTag("Player").transform;
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            if (transform.position == player.position)
            {
                GameManager.TotalCoin += _value;
                GameManager.TotalgoldStage += _value;
                Destroy(gameObject);
            }
        }
    }
}
