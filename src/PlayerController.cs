using UnityEngine;

/// <summary>
/// The player's health; its death loses the stage.
/// </summary>
public class PlayerController : MonoBehaviour {

    public int health;
    private bool isDeath;

    public void Hit_Enemy(int damage)
    {
        health -= damage;
        if (health <= 0 && !isDeath)
        {
            isDeath = true;
            FindObjectOfType<GamePlayController>().Lose();
        }
    }
}
