/*
 * Returns this object to the pool named poolName, under that pool's transform.
 */
using PathologicalGames;
using UnityEngine;

public class MDespawn : MonoBehaviour
{
    public string poolName = string.Empty;

    public void DespawnSelf()
    {
        PoolManager.Pools[poolName].Despawn(transform, PoolManager.Pools[poolName].transform);
    }
}
