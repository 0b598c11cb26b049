using UnityEngine;

/// <summary>
/// An enemy or, tagged "Boss", a boss. Its death counts a kill; a boss's death wins the stage.
/// </summary>
public class EnemyController : MonoBehaviour {

    public int health;
    private bool isDeath;

    public void Hit_Player(int damage, bool isPush, int typeEffect)
    {
        health -= damage;
        if (health <= 0 && !isDeath)
        {
            isDeath = true;
            GameManager.numberKill++;
            if (gameObject.tag == "Boss")
            {
                GameManager.isBossDeath = true;
                FindObjectOfType<GamePlayController>().Win();
            }
        }
    }

    // A dead enemy leaves AllEnemy on its next frame, so a blast walking that list by index
    // skips none of the enemies it hits.
    void Update()
    {
        if (isDeath)
        {
            GameManager.AllEnemy.Remove(gameObject);
            Destroy(gameObject);
        }
    }
}
