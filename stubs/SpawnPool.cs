// Replacement for PoolManager's SpawnPool: copies of prefabs are reused once despawned.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly List<(Transform prefab, Transform copy)> spawned = new List<(Transform, Transform)>();

        /// <summary>Reuses a despawned copy of the prefab or makes one; it comes under parent at pos, active.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            var copy = spawned.FirstOrDefault(s => s.prefab == prefab && s.copy != null && !s.copy.gameObject.activeSelf).copy;
            if (copy == null)
            {
                copy = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
                spawned.Add((prefab, copy));
            }
            copy.parent = parent;
            copy.position = pos;
            copy.gameObject.SetActive(true);
            return copy;
        }

        public void DespawnAll()
        {
            foreach (var s in spawned) s.copy.gameObject.SetActive(false);
        }
    }
}
