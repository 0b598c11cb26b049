using UnityEngine;

/// <summary>
/// Puts its enemy prefabs into the stage at its own position.
/// </summary>
public class SpawnEnemy : MonoBehaviour {

    public GameObject[] enemies;

    public void InstanceEnemy()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            GameObject enemy = (GameObject)Instantiate(enemies[i], transform.position, Quaternion.identity);
            GameManager.AllEnemy.Add(enemy);
        }
    }
}
