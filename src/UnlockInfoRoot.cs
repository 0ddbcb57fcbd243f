/*
 * Rebuilds this transform's children as one UnlockInfo row per unlock condition of a hero, after
 * destroying the old rows.
 */
using MConfig;
using System.Linq;
using UnityEngine;

public class UnlockInfoRoot: MonoBehaviour
{

    public GameObject unlockInfoPrefab;

    public void SetData(int heroID)
    {
        TransformHelper.DestroyChildren(transform);

        Config.hero[heroID].unlock_conditions.ForEach(condition =>
        {
            GameObject go = GameObject.Instantiate(unlockInfoPrefab, transform);
            // Uses the same test as RoleInfo's unlock check, applied to one condition at a time.
            bool succeed = DataMgr.playerData.dicRolesHighLevel.ToList().Any(heroHighLevel => heroHighLevel.Key == condition.id && heroHighLevel.Value >= condition.lv);
            UnlockInfo info = go.GetComponent<UnlockInfo>();
            info.SetData(condition.id, condition.lv, succeed);
        });
    }
}
