// Stand-in for the PathologicalGames PoolManager asset: PoolManager.Pools[name] gives a SpawnPool (a
// GameObject of that name, made on first use); Spawn reuses a despawned instance of the same prefab or
// instantiates one, Despawn deactivates an instance and keeps it for the next Spawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                // A pool destroyed with its scene is made again.
                if (!pools.TryGetValue(key, out pool) || pool == null)
                {
                    pool = new GameObject(key).AddComponent<SpawnPool>();
                    pools[key] = pool;
                }
                return pool;
            }
        }
    }

    public sealed class SpawnPool : MonoBehaviour
    {
        // Every instance this pool made, with the prefab it was made from.
        readonly Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
        readonly HashSet<Transform> despawned = new HashSet<Transform>(ReferenceEqualityComparer.Instance);

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            Transform inst = null;
            foreach (Transform t in new List<Transform>(prefabs.Keys))
            {
                // Instances destroyed with a parent outside the pool are forgotten.
                if (t == null)
                {
                    prefabs.Remove(t);
                    despawned.Remove(t);
                }
                else if (inst == null && despawned.Contains(t) && ReferenceEquals(prefabs[t], prefab))
                {
                    inst = t;
                }
            }
            if (inst == null)
            {
                inst = Instantiate(prefab, pos, rot, parent);
                prefabs[inst] = prefab;
            }
            else
            {
                despawned.Remove(inst);
                inst.SetParent(parent);
                inst.position = pos;
                inst.rotation = rot;
            }
            inst.gameObject.SetActive(true);
            return inst;
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab, pos, rot, transform);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab.transform, Vector3.zero, Quaternion.identity);
        }

        // Particles are not simulated here, so an effect is over once the asset's first wait of 0.25 s has
        // passed; then it goes back to the pool.
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            Transform inst = Spawn(prefab.transform, pos, rot);
            StartCoroutine(DespawnAfter(inst, new WaitForSeconds(0.25f)));
            return inst.GetComponent<ParticleSystem>();
        }

        // No sound is output here, so a spawned source has finished by the next frame and goes back to the
        // pool.
        public AudioSource Spawn(AudioSource prefab)
        {
            Transform inst = Spawn(prefab.transform, Vector3.zero, Quaternion.identity);
            StartCoroutine(DespawnAfter(inst, null));
            return inst.GetComponent<AudioSource>();
        }

        IEnumerator DespawnAfter(Transform inst, object wait)
        {
            yield return wait;
            if (inst != null && !despawned.Contains(inst))
            {
                Despawn(inst);
            }
        }

        public void Despawn(Transform instance, Transform parent)
        {
            // Only instances of this pool that are out are taken back.
            if (!prefabs.ContainsKey(instance) || despawned.Contains(instance))
            {
                return;
            }
            despawned.Add(instance);
            instance.SetParent(parent);
            instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, transform);
        }

        public void DespawnAll()
        {
            foreach (Transform t in new List<Transform>(prefabs.Keys))
            {
                if (t != null)
                {
                    Despawn(t);
                }
            }
        }
    }
}
