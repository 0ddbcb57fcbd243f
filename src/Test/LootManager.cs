/*
 * For each drop entry, spawns a LootPrefab as a child at this object's position and, when the
 * "equipment" bundle returns a Sprite for the drop's itemId, uses it as the loot's sprite. Calling
 * it again adds another full set without removing the earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;
using Test;

namespace Test
{
    public class LootManager : MonoBehaviour
    {
        public List<MPsDropInfo> dropInfoList;
        public GameObject LootPrefab;

        public void ShowLoots()
        {
            for(int i = 0; i < dropInfoList.Count; ++i)
            {
                var loot = Instantiate(LootPrefab, transform.position, Quaternion.identity, transform);
                var sp = ResourceManager.LoadPngFromBundle("equipment", dropInfoList[i].itemId) as Sprite;
                if (sp != null)
                {
                    loot.GetComponent<SpriteRenderer>().sprite = sp;
                }
            }
        }
    }
}
